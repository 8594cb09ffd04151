using System;

namespace TcPluginManager.Services
{
    public static class TcEnvironment
    {
        public static bool SelfElevated => throw new NotImplementedException();
        public static TcInfo Detect(string? dir, string? iniPath) => throw new NotImplementedException();
    }
}
