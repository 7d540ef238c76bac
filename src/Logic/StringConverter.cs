/*
 * Removes NUL characters from strings so they can be compared or parsed as JSON; the converters
 * call Clean before wrapping bound values.
 */
using Stoercode.Logic.HelperClasses;
using System;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace Stoercode.Logic;

		public static partial class StringConverter
        {
            [GeneratedRegex(@"\0")]
            private static partial Regex ReplaceZero();

            /// <summary>
            /// Null or empty input returns String.Empty; otherwise every NUL goes, so "abc" plus
            /// two NULs becomes "abc".
            /// </summary>
            public static string Clean(string data)
            {
                if (!String.IsNullOrEmpty(data))
                {
                    data = ReplaceZero().Replace(data, "");
                    return data;
                }
                else
                {
                    return String.Empty;
                }
            }
        }
