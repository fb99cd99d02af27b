/*
 * Copies count elements starting at index into a new list. A count of 0 gives an empty list, and a
 * range past the end throws.
 */
using System.Collections;

namespace ElneRix.Tools
{
    public class NewArrayList
    {
        public static ArrayList GetRange(ArrayList arr, int index, int count)
        {
            ArrayList result = new ArrayList();
            for (int i = index; i < count + index; i++)
            {
                result.Add(arr[i]);
            }
            return result;
        }

    }
}
