// Stand-in for Produire.WinControl, a part of the Produire runtime: nothing in it is called.
using System.Reflection;

[assembly: AssemblyVersion("1.0.0.0")]
