// Stand-in for CS-Script (CSScriptLibrary), which is not served here: only the members the plug-in calls.
// Scripts are compiled by the framework's CodeDom C# compiler, referencing the assemblies loaded in the AppDomain.
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.CSharp;

namespace CSScriptLibrary
{
	public static class CSScript
	{
		// 编译到文件（assemblyFile 为 null 时用临时文件），返回程序集的路径
		public static string CompileCode(string scriptText, string assemblyFile, bool debugBuild, params string[] refAssemblies)
		{
			string path = assemblyFile ?? Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".dll");
			return Compile(scriptText, false, path, debugBuild, refAssemblies).PathToAssembly;
		}

		// 编译并载入
		public static Assembly LoadCode(string scriptText, params string[] refAssemblies)
		{
			return Compile(scriptText, true, null, false, refAssemblies).CompiledAssembly;
		}

		static CompilerResults Compile(string code, bool inMemory, string path, bool debug, string[] refAssemblies)
		{
			var options = new CompilerParameters { GenerateInMemory = inMemory, OutputAssembly = path, IncludeDebugInformation = debug };
			options.ReferencedAssemblies.AddRange(AppDomain.CurrentDomain.GetAssemblies()
				.Where(a => !a.IsDynamic && a.Location != "")
				.Select(a => a.Location).Concat(refAssemblies).Distinct().ToArray());
			using (var provider = new CSharpCodeProvider())
			{
				CompilerResults results = provider.CompileAssemblyFromSource(options, code);
				if (results.Errors.HasErrors)
				{
					throw new ApplicationException(string.Join(Environment.NewLine, results.Errors.Cast<CompilerError>().Where(e => !e.IsWarning)));
				}
				return results;
			}
		}
	}

	// 创建脚本程序集中的对象
	public class AsmHelper : IDisposable
	{
		readonly Assembly assembly;

		public AsmHelper(Assembly assembly)
		{
			this.assembly = assembly;
		}

		// typeName 为类型全名，"*" 为程序集中的第一个类型
		public object CreateObject(string typeName)
		{
			Type type = typeName == "*" ? assembly.GetExportedTypes().First() : assembly.GetType(typeName, true);
			return Activator.CreateInstance(type);
		}

		public void Dispose()
		{
		}
	}
}
