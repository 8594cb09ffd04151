using System;
using System.IO;
static class Program
{
    static int Main(string[] args)
    {
        File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ran.txt"), string.Join("|", args) + " " + System.Diagnostics.Process.GetCurrentProcess().ProcessName);
        System.Threading.Thread.Sleep(2000);
        return 0;
    }
}
