// Stand-in for utopiat.Host, a part of the Produire runtime: nothing in it is called.
using System.Reflection;

[assembly: AssemblyVersion("0.1.0.0")]
