/*
 * Splits text on fixed separator characters and drops empty pieces, so "a,,b" split on commas
 * gives ["a","b"].
 */
using System;

namespace Dallaza
{
    public class StringSplitter
    {
        public static string[] Split(string input, char[] separators)
        {
            // Runs of separators and leading or trailing separators leave no empty strings in the
            // result.
            return input.Split(separators, StringSplitOptions.RemoveEmptyEntries);
        }

        public static string[] SplitSpace(string input)
        {
            return Split(input, new char[] { ' ' });
        }

        /// <summary>
        /// Gives the same result as SplitSpace.
        /// </summary>
        public static string[] Split(string input)
        {
            return Split(input, new char[] { ' ' });
        }

        public static string[] SplitComma(string input)
        {
            return Split(input, new char[] { ',' });
        }


        public static string[] SplitDotComma(string input)
        {
            return Split(input, new char[] { ';' });
        }

    }
}
