/*
 * Progress display contract with maximum, value, clear and hide operations.
 */
namespace ElneRix.IProgressable
{
    public interface IProgressable
    {
        void AddValue(int value);
        void SetMaximum(int value);
        void Clear();
        void Hide();
    }
}
