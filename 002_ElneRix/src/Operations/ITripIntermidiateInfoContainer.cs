/*
 * Contract for types that carry a readable and writable TripIntermidiateInfo.
 */
using CustomerClasses;

namespace ElneRix.Operations
{
    public interface ITripIntermidiateInfoContainer
    {
        TripIntermidiateInfo tripIntermidiateInfo { get; set; }
    }
}
