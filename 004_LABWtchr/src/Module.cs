/*
 * Declares a class holding one static byte field, zero by default.
 */
using System.Reflection;

internal class Module
{
    public static byte marker;
}
