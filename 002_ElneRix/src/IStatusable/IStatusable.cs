/*
 * Contract for anything that can display a status message string.
 */
namespace ElneRix.IStatusable
{
    public interface IStatusable
    {
        void ShowStatus(string message);
    }
}
