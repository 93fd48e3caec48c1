/*
 * Starts a script application from assemblies embedded as resources. The static constructor loads
 * three assemblies into the shared name-to-assembly dictionary and hooks assembly resolution so
 * other requested names are also served from resources. Main prepares WinForms and calls RunCode,
 * which registers those assemblies as standard plugins, configures the script engine and runs the
 * embedded script file.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

using Produire;

namespace 汎用 {
  public class メイン種類 {
    /// <summary>
    /// Keys are full assembly names; a null value marks a name already tried.
    /// </summary>
    public static Dictionary<string, Assembly> list = new Dictionary<string, Assembly>();
    
    private static ResourceManager rm = new ResourceManager("汎用.PApplication", typeof(メイン種類).Assembly);

    

    /// <summary>
    /// Each name is tried only once: it is first stored as null, then the loaded assembly is stored
    /// under its own FullName. If the resource is missing or cannot load, the exception is
    /// swallowed and the null entry stays.
    /// </summary>
    private static Assembly Resolve(object sender, ResolveEventArgs e) {
      string name = e.Name;

      if(!list.ContainsKey(name)) {
        list[name] = null;

        try {
          Assembly asm = Assembly.Load((byte[])rm.GetObject(name));
          list[asm.FullName] = asm;
        } catch {
        }
      }
      // This is the loaded assembly only when its FullName equals the requested name; otherwise it
      // is null.
      return list[name];
    }

    private static void HandleException(object sender, UnhandledExceptionEventArgs e) {
      RuntimeHelper.SetHandlerException((Exception)e.ExceptionObject);
    }

    /// <summary>
    /// The three assemblies are cached before Resolve is attached, so RunCode can read them by
    /// name.
    /// </summary>
    static メイン種類() {
      AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(HandleException);

      Assembly asm = Assembly.Load((byte[])rm.GetObject("utopiat.Host, Version=0.1.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11"));
      list[asm.FullName] = asm;

      asm = Assembly.Load((byte[])rm.GetObject("Produire.Core, Version=0.1.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11"));
      list[asm.FullName] = asm;

      asm = Assembly.Load((byte[])rm.GetObject("Produire.WinControl, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11"));
      list[asm.FullName] = asm;

      AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(Resolve);
    }

    internal void RunCode(string[] args) {
      list = Produire.TypeModel.PluginManager.GetResourceAssemblies(list);

      // After this, assemblies come only from list, not from Resolve.
      AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(Resolve);

      Produire.TypeModel.PluginManager plugins = new Produire.TypeModel.PluginManager();
      // Each lookup throws KeyNotFoundException if its key is absent from list.
      plugins.LoadAsStandard(list["utopiat.Host, Version=0.1.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11"], "utopiat.Host.dll");
      plugins.LoadAsStandard(list["Produire.Core, Version=0.1.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11"], "Produire.Core.dll");
      plugins.LoadAsStandard(list["Produire.WinControl, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11"], "Produire.WinControl.dll");

      //プロジェクト情報
      Assembly me = Assembly.GetEntryAssembly();

      ScriptEngine.SetMessageNotifierName("Produire.CoreLibrary.WinFormMessageNotifier, Produire.WinControl, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11");
      ScriptEngine.SetEngineEnvironmentName("Produire.WinFormAppEnvironment, Produire.WinControl, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11");

      //スクリプト情報
      ScriptEngine engine = new ScriptEngine();
      engine.ApplicationArguments = args;

      engine.LoadAppResource("汎用.PApplication");

      ProduireFile rdrx = ProduireFile.Load(me, "汎用", "汎用.rdrx");

      // When no script file is found, RunCode returns without running anything.
      if (rdrx != null) {
        engine.Run(rdrx, plugins);
      }
    }

    [STAThread]
    public static void Main(string[] args) {
      開始(args);
    }

    public static void 開始(string[] args) {
      // These must run before any window is created.
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);
      
      RuntimeHelper.InitApp();
      
      メイン種類 app = new メイン種類();
      app.RunCode(args);
    }
  }
}
