/*
 * Reads an n-by-n grid of digits from standard input and prints it back with each interior cell
 * that is strictly deeper than its four orthogonal neighbours shown as X.
 */
using System;
using System.Collections.Generic;
using System.Linq;
class Solution
{
    static void Main(string[] args)
    {
        int n = Convert.ToInt32(Console.ReadLine());
        string[] rows = new string[n];
        for (int i = 0; i < n; i++)
        {
            rows[i] = Console.ReadLine();
        }
        List<int> depth = new List<int>();
        for (int i = 0; i < n; i++)
        {
            for (int j = 0; j < n; j++)
            {
                // Each character is parsed on its own, so cell (i, j) lands at index i*n + j.
                depth.Add(int.Parse(rows[i].Substring(j, 1)));
            }
        }
        int index = 0;
        List<int> cavities = new List<int>();
        for (int i = 0; i < n; i++)
        {
            for (int j = 0; j < n; j++)
            {
                // The row (index / n) and column (index % n) border tests come first, so
                // short-circuiting keeps index ± n and ± 1 in range; for rows 111/191/111, only
                // index 4 qualifies.
                if (index / n > 0 && index / n < n - 1 && index % n > 0 && index % n < n - 1 && !cavities.Contains(index - n) && !cavities.Contains(index - 1) && depth[index - n] < depth[index] && depth[index - 1] < depth[index] && depth[index + 1] < depth[index] && depth[index + n] < depth[index])
                {
                    cavities.Add(index);
                }
                index++;
            }
        }
        index = 0;
        for (int i = 0; i < n; i++)
        {
            for (int j = 0; j < n; j++)
            {
                // Cells marked above print as X instead of their digit.
                if (cavities.Contains(index))
                {
                    Console.Write("X");
                }
                else
                {
                    Console.Write(depth[index].ToString());
                }
                index++;
            }
            Console.WriteLine();
        }
    }
}
