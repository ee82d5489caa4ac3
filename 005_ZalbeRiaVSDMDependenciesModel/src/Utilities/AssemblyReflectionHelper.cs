namespace ZalbeRia.VSDM.Utilities.Reflection
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;

    /// <summary>
    /// An assembly read from a file: its name, its location and the assemblies it references.
    /// </summary>
    public class CLRAssemblyDependencies
    {
        /// <summary>Gets or sets the name of the assembly.</summary>
        public AssemblyName Name { get; set; }

        /// <summary>Gets or sets the file of the assembly (null when it was not found).</summary>
        public string Location { get; set; }

        /// <summary>Gets the referenced assemblies.</summary>
        public List<CLRAssemblyDependencies> Dependencies { get; private set; }

        /// <summary>
        /// Initializes an assembly with no dependencies yet.
        /// </summary>
        public CLRAssemblyDependencies(AssemblyName name, string location)
        {
            Name = name;
            Location = location;
            Dependencies = new List<CLRAssemblyDependencies>();
        }

        /// <summary>
        /// The full name of the assembly.
        /// </summary>
        public override string ToString()
        {
            return Name != null ? Name.FullName : string.Empty;
        }
    }

    /// <summary>
    /// Reads the references of an assembly file without loading it for execution.
    /// </summary>
    public static class AssemblyReflectionHelper
    {
        /// <summary>
        /// Reads the assembly at <paramref name="location"/> and the assemblies it references; a
        /// referenced assembly is located beside it when its file is there. With
        /// <paramref name="recursive"/>, the references of those files are read too.
        /// </summary>
        public static CLRAssemblyDependencies GetDependentAssemblies(string location, bool recursive)
        {
            Guard.ArgumentNotNullOrEmptyString(location, "location");
            return Read(Path.GetFullPath(location), recursive, new Dictionary<string, CLRAssemblyDependencies>(StringComparer.OrdinalIgnoreCase));
        }

        private static CLRAssemblyDependencies Read(string location, bool recursive, Dictionary<string, CLRAssemblyDependencies> done)
        {
            CLRAssemblyDependencies result;
            if (done.TryGetValue(location, out result))
            {
                return result;
            }
            result = new CLRAssemblyDependencies(AssemblyName.GetAssemblyName(location), location);
            done.Add(location, result);
            string folder = Path.GetDirectoryName(location);
            foreach (AssemblyName reference in Assembly.ReflectionOnlyLoadFrom(location).GetReferencedAssemblies())
            {
                string file = FindBeside(folder, reference.Name);
                result.Dependencies.Add(file != null && recursive ? Read(file, true, done) : new CLRAssemblyDependencies(reference, file));
            }
            return result;
        }

        private static string FindBeside(string folder, string name)
        {
            foreach (string extension in new[] { ".dll", ".exe" })
            {
                string file = Path.Combine(folder, name + extension);
                if (File.Exists(file))
                {
                    return file;
                }
            }
            return null;
        }
    }
}
