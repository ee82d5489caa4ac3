/*
 * Writes a two-project sample solution into a folder: Create first emits the Ext and Vendor.Log
 * assemblies under lib, then writes the Lib and App projects that reference them, then the .sln
 * that lists both projects. The order matters, because each project's Reference Include is the
 * full assembly name read back from the DLL on disk, so Library must have saved that DLL before
 * Project is called. Library emits each assembly through a saveable dynamic assembly, and Project
 * writes a one-class source file and a minimal MSBuild project.
 */
using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;

namespace VSDMHost
{
    /// <summary>
    /// A sample solution on disk: Lib (a library referencing lib/Vendor.Log.dll, which no model publishes) and App (an application
    /// referencing Lib and lib/Ext.dll, a third-party library).
    /// </summary>
    public static class SampleSolution
    {
        /// <summary>
        /// LibGuid is both the target of App's ProjectReference and Lib's entry in the .sln, so the
        /// two stay in step.
        /// </summary>
        public static readonly Guid LibGuid = new Guid("11111111-1111-1111-1111-111111111111"), AppGuid = new Guid("22222222-2222-2222-2222-222222222222");

        /// <summary>
        /// Returns the path of Sample.sln; files of the same names already in folder are
        /// overwritten by File.WriteAllText.
        /// </summary>
        public static string Create(string folder)
        {
            Directory.CreateDirectory(Path.Combine(folder, "lib"));
            Library(Path.Combine(folder, "lib"), "Ext", new Version(1, 2, 0, 0));
            Library(Path.Combine(folder, "lib"), "Vendor.Log", new Version(1, 0, 0, 0));
            Project(folder, "Lib", "Library", string.Format("<ItemGroup><Reference Include=\"{0}\"><HintPath>..\\lib\\Vendor.Log.dll</HintPath></Reference></ItemGroup>",
                AssemblyName.GetAssemblyName(Path.Combine(folder, "lib", "Vendor.Log.dll")).FullName));
            // Doubled braces are literal in the format, so {{{1}}} yields the Lib GUID wrapped in
            // braces, as {11111111-1111-1111-1111-111111111111}.
            Project(folder, "App", "Exe", string.Format(
                "<ItemGroup><Reference Include=\"{0}\"><HintPath>..\\lib\\Ext.dll</HintPath></Reference>" +
                "<ProjectReference Include=\"..\\Lib\\Lib.csproj\"><Project>{{{1}}}</Project><Name>Lib</Name></ProjectReference></ItemGroup>",
                AssemblyName.GetAssemblyName(Path.Combine(folder, "lib", "Ext.dll")).FullName, LibGuid));
            var sln = Path.Combine(folder, "Sample.sln");
            // Only the two project entries are written, with no Global section; FAE04EC0-… is the
            // C# project type, and the project paths are relative to the solution folder.
            File.WriteAllText(sln, string.Format(
                "Microsoft Visual Studio Solution File, Format Version 10.00\r\n" +
                "Project(\"{{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}}\") = \"Lib\", \"Lib\\Lib.csproj\", \"{{{0}}}\"\r\nEndProject\r\n" +
                "Project(\"{{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}}\") = \"App\", \"App\\App.csproj\", \"{{{1}}}\"\r\nEndProject\r\n", LibGuid, AppGuid));
            return sln;
        }

        /// <summary>A third-party library (not a framework assembly), made here; its path.</summary>
        public static string Library(string folder, string name, Version version)
        {
            // Save access lets the assembly be written to disk but not run; the folder argument is
            // where Save puts the file.
            var assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName(name) { Version = version }, AssemblyBuilderAccess.Save, folder);
            // One empty public type, named Name.Helper, gives the assembly some content; the
            // module file name matches the one passed to Save, so the result is a single-file
            // assembly.
            assembly.DefineDynamicModule(name, name + ".dll").DefineType(name + ".Helper", TypeAttributes.Public).CreateType();
            assembly.Save(name + ".dll");
            return Path.Combine(folder, name + ".dll");
        }

        static void Project(string folder, string name, string outputType, string items)
        {
            Directory.CreateDirectory(Path.Combine(folder, name));
            // One public class C in a namespace named after the project, so each project has
            // something to compile.
            File.WriteAllText(Path.Combine(folder, name, name + ".cs"), "namespace " + name + " { public class C { } }");
            File.WriteAllText(Path.Combine(folder, name, name + ".csproj"), string.Format(
                "<Project xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\"><PropertyGroup><OutputType>{1}</OutputType>" +
                "<RootNamespace>{0}</RootNamespace><AssemblyName>{0}</AssemblyName><OutputPath>bin\\Debug\\</OutputPath></PropertyGroup>" +
                "<ItemGroup><Compile Include=\"{0}.cs\" /></ItemGroup>{2}</Project>", name, outputType, items));
        }
    }
}
