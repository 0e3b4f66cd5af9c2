// Stand-in for the DataEye analytics SDK: the one console line each report of the stand-in writes.
using System;

internal static class DataEyeLog
{
    public static void Write(string call, params object[] args)
    {
        Console.WriteLine("DataEye: " + call + "(" + string.Join(", ", args) + ")");
    }
}
