/*
 * Tests the path and folder helpers and GacUtil. Each instance works under its own GUID-named
 * temporary root, which Dispose removes. The relative paths built here are the ones that must
 * combine back into the original file. The folder tests copy a tree twice, pick a file by its
 * exact extension, and remove the copy even when it holds read-only files.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
using ZalbeRia.VSDM.Utilities;

namespace VSDM.Tests.Contracts
{
    public class UtilsTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "vsdm-utils-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            Utils.RemoveDirectory(_root);
        }

        [Fact]
        public void RelativePathsFromTheModelFolderResolveBackToTheFile()
        {
            // As CreateArtifact/CreateSubModel store them and ReferenceContext.ResolvePath combines them,
            // including Windows-style separators coming from a model file.
            string modelFolder = Path.Combine(_root, "models");
            string sibling = Path.Combine(_root, "lib", "a.dll");
            string below = Path.Combine(modelFolder, "sub", "b.cdm");

            // The folder is given with Windows separators, yet the result uses the platform's
            // separators, for example ".." + "lib" + "a.dll".
            string rel = Utils.PathRelativePathToFolder(modelFolder.Replace('/', '\\'), sibling);
            Assert.Equal(Path.Combine("..", "lib", "a.dll"), rel);
            Assert.True(Utils.IsSamePath(Path.Combine(modelFolder, rel), sibling));
            // A trailing separator on the folder still gives "sub" + "b.cdm", with no leading
            // "..".
            Assert.Equal(Path.Combine("sub", "b.cdm"), Utils.PathRelativePathToFolder(modelFolder + Path.DirectorySeparatorChar, below));
            Assert.True(Utils.IsSamePath(modelFolder + Path.DirectorySeparatorChar, modelFolder));
            Assert.False(Utils.IsSamePath(modelFolder, below));
        }

        [Fact]
        public void CopiedFolderIsFoundByExactExtensionAndRemovedWithReadOnlyFiles()
        {
            // The package extraction path: copy, pick the model file, clean the scratch folder.
            string source = Path.Combine(_root, "src");
            Directory.CreateDirectory(Path.Combine(source, "inner"));
            File.WriteAllText(Path.Combine(source, "m.cdm"), "<x/>");
            // m.cdmx exists so the exact-extension filter is tested: the "*.cdm" pattern alone can
            // also match longer extensions on Windows.
            File.WriteAllText(Path.Combine(source, "m.cdmx"), "");
            File.WriteAllText(Path.Combine(source, "inner", "r.txt"), "r");
            // The read-only file makes the second CopyDirectory overwrite a read-only target and
            // makes RemoveDirectory delete one.
            File.SetAttributes(Path.Combine(source, "inner", "r.txt"), FileAttributes.ReadOnly);

            string copy = Path.Combine(_root, "copy");
            Utils.CopyDirectory(source, copy);
            Utils.CopyDirectory(source, copy); // again over the read-only copy

            Assert.Equal(new[] { "m.cdm" }, Utils.GetFilesWithExactExtension(copy, "*.cdm", false).Select(Path.GetFileName).ToArray());
            Assert.Equal("r", File.ReadAllText(Path.Combine(copy, "inner", "r.txt")));
            Utils.RemoveDirectory(copy);
            Assert.False(Directory.Exists(copy));
            // Removing a folder that no longer exists must not throw.
            Utils.RemoveDirectory(copy);
        }

        [Fact]
        public void GacHoldsStrongNamedFrameworkAssembliesOnly()
        {
            Assert.True(GacUtil.IsInGac(typeof(System.Xml.XmlDocument).Assembly.FullName));
            // A name with no version is found. The same name with a version that is not installed
            // is not found, and neither is the test assembly.
            Assert.True(GacUtil.IsInGac("System.Xml, Culture=neutral, PublicKeyToken=b77a5c561934e089"));
            Assert.False(GacUtil.IsInGac("System.Xml, Version=1.2.3.4, Culture=neutral, PublicKeyToken=b77a5c561934e089"));
            Assert.False(GacUtil.IsInGac(typeof(UtilsTests).Assembly.FullName));
            Assert.False(GacUtil.IsInGac("NotAnAssembly, Version=1.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089"));
        }
    }
}
