// Stand-in for the platform's share sheet (a host service): it prints and keeps what it is handed.
using System;
using System.Collections.Generic;

public static class ShareSheet
{
    public static readonly List<string> shared = new List<string>();

    public static void Share(string text)
    {
        shared.Add(text);
        Console.WriteLine("[share] " + text);
    }
}
