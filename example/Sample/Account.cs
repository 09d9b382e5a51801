/*
 * Gives the host a class to drive, with a two-argument constructor, write-only setters of several
 * types, a read-only int, two array properties it can read and replace, and an Items list with one
 * value of each kind. The constructor and every setter print what arrived, in the invariant
 * culture, prefixed with the name of the current AppDomain. Those prints show whether a host value
 * was converted to the declared type and which domain ran the call.
 */
using System;
using System.Globalization;
using System.Linq;

namespace Sample
{
    /// <summary>
    /// The class the example host drives through the invoker. Its constructor and setters print
    /// what they received, with the domain they run in.
    /// </summary>
    public class Account
    {
        /// <summary>
        /// Starting values, replaced whole by the host's sets before any element is read or
        /// written.
        /// </summary>
        private double[] m_scores = { 1.5, 2.5, 3.5 };
        private int[,] m_grid = { { 1, 2 }, { 3, 4 } };

        public Account(string owner, int number)
        {
            Print("Account(" + Show(owner) + ", " + number + ")");
        }

        /// <summary>
        /// These properties have only setters, so their effect shows only in the printed line.
        /// </summary>
        public string Owner { set { Print("Owner <- " + Show(value)); } }
        public long Balance { set { Print("Balance <- " + Show(value)); } }
        public bool Active { set { Print("Active <- " + Show(value)); } }
        public DateTime Opened { set { Print("Opened <- " + Show(value)); } }
        public decimal Rate { set { Print("Rate <- " + Show(value)); } }
        public string Note { set { Print("Note <- " + Show(value)); } }
        /// <summary>
        /// With no setter, a host set on Id must fail, and reading Id as an array also fails.
        /// </summary>
        public int Id { get { return 7; } }

        public double[] Scores
        {
            get { return m_scores; }
            set { m_scores = value; Print("Scores <- " + Show(value)); }
        }

        public int[,] Grid
        {
            get { return m_grid; }
            set { m_grid = value; Print("Grid <- " + Show(value)); }
        }

        /// <summary>
        /// One element of each kind the host can read back, arrays and an object among them.
        /// </summary>
        public object[] Items { get; } =
        {
            (short)-1, (ushort)2, 3, 4u, 5L, 6.5f, 7.25, true, (byte)8, 'c', "text", 1.5m,
            new DateTime(2024, 2, 29, 13, 45, 0), new[] { 1, 2, 3 }, new[,] { { 1, 2 }, { 3, 4 } }, new Partner()
        };

        private static void Print(string text)
        {
            // The domain's friendly name shows whether the call ran in the default domain or the
            // separate one.
            Console.WriteLine("    [" + AppDomain.CurrentDomain.FriendlyName + "] " + text);
        }

        private static string Show(object value)
        {
            if (value is Array array)
            {
                // A rank-2 array is prefixed "[," and followed by its size; for example
                // {{1,2},{3,4}} prints as "[,1 (Int32), 2 (Int32), 3 (Int32), 4 (Int32)] 2x2".
                return (2 == array.Rank ? "[," : "[") + string.Join(", ", array.Cast<object>().Select(Show)) + "]" +
                    (2 == array.Rank ? " " + array.GetLength(0) + "x" + array.GetLength(1) : "");
            }
            if (null == value)
            {
                return "null";
            }
            // A string is quoted, and any other value shows its type name, so 1000 set on Balance
            // prints "1000 (Int64)".
            return string.Format(CultureInfo.InvariantCulture, value is string ? "\"{0}\"" : "{0} ({1})", value, value.GetType().Name);
        }
    }

    public class Partner
    {
    }
}
