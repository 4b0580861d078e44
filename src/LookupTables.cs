/*
 * Declares three static Hashtable fields shared program-wide, null until assigned elsewhere.
 */
using System.Collections;

internal class LookupTables {
    internal static Hashtable FirstTable;
    internal static Hashtable SecondTable;
    internal static Hashtable ThirdTable;
}
