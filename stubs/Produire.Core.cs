// Stand-in for Produire.Core, the script engine of the Produire runtime: it only reports what it is handed.
using System;
using System.Collections.Generic;
using System.Reflection;

[assembly: AssemblyVersion("0.1.0.0")]

namespace Produire {
  public static class RuntimeHelper {
    public static void InitApp() {
    }

    public static void SetHandlerException(Exception exception) {
      Console.Error.WriteLine("実行時エラー: " + exception.Message);
    }
  }

  public class ProduireFile {
    public string Name;

    public static ProduireFile Load(Assembly asm, string ns, string name) {
      if (asm.GetManifestResourceStream(ns + "." + name) == null) return null;
      ProduireFile file = new ProduireFile();
      file.Name = name;
      return file;
    }
  }

  public class ScriptEngine {
    public string[] ApplicationArguments { get; set; }

    public static void SetMessageNotifierName(string name) {
    }

    public static void SetEngineEnvironmentName(string name) {
    }

    public void LoadAppResource(string name) {
    }

    public void Run(ProduireFile file, TypeModel.PluginManager plugins) {
      Console.WriteLine(file.Name + " [" + string.Join(", ", plugins.Files) + "] " + string.Join(" ", ApplicationArguments));
    }
  }
}

namespace Produire.TypeModel {
  public class PluginManager {
    internal List<string> Files = new List<string>();

    public void LoadAsStandard(Assembly asm, string file) {
      Files.Add(file);
    }

    public static Dictionary<string, Assembly> GetResourceAssemblies(Dictionary<string, Assembly> list) {
      // The stand-ins carry no public key token, while RunCode looks them up under keys ending PublicKeyToken=cdfd51753ea89a11.
      Dictionary<string, Assembly> loaded = new Dictionary<string, Assembly>(new SimpleNameComparer());
      foreach (Assembly asm in list.Values) {
        if (asm != null) loaded[asm.FullName] = asm;
      }
      return loaded;
    }

    class SimpleNameComparer : IEqualityComparer<string> {
      public bool Equals(string a, string b) {
        return Name(a) == Name(b);
      }

      public int GetHashCode(string key) {
        return Name(key).GetHashCode();
      }

      static string Name(string key) {
        return key.Split(',')[0].Trim();
      }
    }
  }
}
