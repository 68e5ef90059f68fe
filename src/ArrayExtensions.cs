using System;

public static class ArrayExtensions
{
    /// <summary>
    /// Calls action with each index and element in order, stopping once it returns true.
    /// </summary>
    public static void ForEachAction<T>(this T[] array, Func<int, T, bool> action)
    {
        for (int i = 0; i < array.Length; i++)
        {
            if (action(i, array[i]))
            {
                return;
            }
        }
    }
}
