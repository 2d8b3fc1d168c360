// Stand-in for Unity's bridge to Android Java: there is no Java VM here, so a static call is
// printed as one line, className.method(arg1, arg2), and there is no handle to release.
using System;

namespace UnityEngine
{
    public class AndroidJavaClass : IDisposable
    {
        string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Console.WriteLine(className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }

        public void Dispose()
        {
        }
    }
}
