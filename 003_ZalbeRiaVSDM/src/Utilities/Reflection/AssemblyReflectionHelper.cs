using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace ZalbeRia.VSDM.Utilities.Reflection
{
    /// <summary>
    /// An assembly with the assemblies it references
    /// </summary>
    [Serializable]
    public class CLRAssemblyDependencies
    {
        /// <summary>
        /// Name of the assembly
        /// </summary>
        public AssemblyName Name { get; set; }

        /// <summary>
        /// File of the assembly, null when it could not be found
        /// </summary>
        public string Location { get; set; }

        /// <summary>
        /// Referenced assemblies (their own Dependencies are filled only by a recursive search)
        /// </summary>
        public List<CLRAssemblyDependencies> Dependencies { get; set; }
    }

    /// <summary>
    /// Reads assembly references without loading the assemblies in the calling domain
    /// </summary>
    public static class AssemblyReflectionHelper
    {
        /// <summary>
        /// Reads the references of the assembly file <paramref name="location"/>; a referenced assembly is located beside it
        /// or in the GAC. With <paramref name="recursive"/>, the references of the referenced assemblies are read too.
        /// </summary>
        public static CLRAssemblyDependencies GetDependentAssemblies(string location, bool recursive)
        {
            Guard.ArgumentNotNullOrEmptyString(location, "location");
            location = Path.GetFullPath(location);
            // A separate domain, unloaded at the end, so the files are neither locked nor loaded here
            AppDomain domain = Utils.CreateAppDomain(Path.GetDirectoryName(typeof(AssemblyReflectionHelper).Assembly.Location), typeof(AssemblyReflectionHelper).Assembly);
            try
            {
                var reader = (Reader)domain.CreateInstanceAndUnwrap(typeof(Reader).Assembly.FullName, typeof(Reader).FullName);
                return reader.Read(location, recursive);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        /// <summary>
        /// Works inside the separate domain
        /// </summary>
        private class Reader : MarshalByRefObject
        {
            private readonly Dictionary<string, CLRAssemblyDependencies> _read = new Dictionary<string, CLRAssemblyDependencies>(StringComparer.OrdinalIgnoreCase);

            public CLRAssemblyDependencies Read(string location, bool recursive)
            {
                CLRAssemblyDependencies result;
                if (_read.TryGetValue(location, out result))
                    return result;
                Assembly assembly = Assembly.ReflectionOnlyLoadFrom(location);
                result = new CLRAssemblyDependencies { Name = assembly.GetName(), Location = location, Dependencies = new List<CLRAssemblyDependencies>() };
                _read[location] = result;
                foreach (AssemblyName reference in assembly.GetReferencedAssemblies())
                {
                    string file = Find(Path.GetDirectoryName(location), reference);
                    if (recursive && file != null)
                        result.Dependencies.Add(Read(file, true));
                    else
                        result.Dependencies.Add(new CLRAssemblyDependencies { Name = reference, Location = file });
                }
                return result;
            }

            private static string Find(string folder, AssemblyName reference)
            {
                foreach (string extension in new[] { ".dll", ".exe" })
                {
                    string file = Path.Combine(folder, reference.Name + extension);
                    if (File.Exists(file))
                        return file;
                }
                try
                {
                    return Assembly.ReflectionOnlyLoad(reference.FullName).Location;
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }
    }
}
