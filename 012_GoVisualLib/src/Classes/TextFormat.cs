/*
 * Reshapes label text for display: one method breaks text into pieces and greedily regroups them
 * into shorter, squarer lines, the other shortens each line of a name by turning its first half of
 * words into initials. Both are static and work only on the string they receive.
 */
using System;
using System.Collections.Generic;

namespace GoVisualLib.Classes
{
    class TextFormat
    {
        /// <summary>
        /// Optimise le text Haut/Bas pour faire des lignes plus carré et moins longues
        /// </summary>
        public static string OptimiseSpace(string txt, int minSize)
        {
            // Every space becomes a break and each hyphen stays at the end of its piece, so "x-y"
            // splits into "x-" and "y".
            string formatTxt = txt.Replace(' ', '\n').Replace("-", "-\n");
            string[] split = formatTxt.Split('\n');
            int maxSize = 0;
            var _results = new List<string>(split);
            foreach (string word in split)
            { maxSize = Math.Max(maxSize, word.Length); }
            // The line limit is the longest piece or minSize, whichever is larger, so no piece is
            // ever cut.
            maxSize = Math.Max(maxSize, minSize);
            int bestIndex = 0;
            // Each pass joins the adjacent pair with the largest combined length strictly under
            // maxSize, not counting the joining space. For "a bb ccc" with minSize 5, the pairs
            // give 3 and 5, so "a bb" is formed. Then 4+3=7 fails, and bestIndex stays -1.
            while (bestIndex >= 0)
            {
                int bestSize = 0;
                bestIndex = -1;
                for (int i = 0; i < _results.Count - 1; i++)
                {
                    int currentSize = _results[i].Length + _results[i + 1].Length;
                    if (currentSize > bestSize && currentSize < maxSize)
                    {
                        bestSize = currentSize;
                        bestIndex = i;
                    }
                }
                if (bestIndex >= 0)
                {
                    _results[bestIndex] = _results[bestIndex] + " " + _results[bestIndex + 1];
                    _results.RemoveAt(bestIndex + 1);
                }
            }

            var _res = new System.Text.StringBuilder();
            foreach (string str in _results)
            { _res.Append(str).Append("\n"); }
            // Every line ends with a newline, the last one included.
            return _res.ToString();
        }

        /// <summary>
        /// Formate le nom d'un groupe
        /// </summary>
        public static string OptimiseName(string txt)
        {
            string[] lines = txt.Split('\n');
            var res = new System.Text.StringBuilder();
            foreach (string line in lines)
            {

            // The first Length/2 words become initials, so "alpha beta gamma" gives "a. beta
            // gamma". Empty words are skipped unless they come last.
            string[] split = line.Split(' ');
            int i = 0;
            for (; i < split.Length/2; i++)
            {
                if (split[i] != "")
                { res.Append(split[i].Substring(0, 1) + ". "); }
            }
            for (; i < split.Length - 1; i++)
            {
                if (split[i] != "")
                { res.Append(split[i]).Append(' '); }
            }
            res.Append(split[i]).Append("\n");
        }
            // Drops the final newline, so an empty input returns an empty string.
            return res.Remove(res.Length - 1, 1).ToString();
        }
    }
}
