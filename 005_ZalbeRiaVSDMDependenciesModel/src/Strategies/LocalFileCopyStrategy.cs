/*
 * Copies each reference's file into the output folder when it is newer than the copy already
 * there, along with a .pdb and .xml of the same name if they exist. References whose strong name
 * is in the GAC are skipped.
 */
namespace ZalbeRia.VSDM.DependenciesModel.Strategies
{
	using System.Collections.Generic;
	using ZalbeRia.VSDM.Utilities;
	using System.Diagnostics;
	using System;
	using System.IO;
	using Repository;

	internal class LocalFileCopyStrategy : ICopyStrategy
	{
		public void CopyToOutputFolder(ILogger logger, string outputFolder, IEnumerable<IProjectReference> references)
		{
		    foreach (IProjectReference reference in references)
		    {
		        string sourceFile = reference.FullPath;
		        // The destination keeps the source's file name inside the output folder.
		        string destinationFile = Path.Combine(outputFolder, Path.GetFileName(reference.FullPath));
		        try
		        {
                    // A GAC assembly is left out and only logged; references without a strong name
                    // always go on to the copy check.
                    if (!String.IsNullOrEmpty(reference.StrongName) && GacUtil.IsInGac(reference.StrongName))
                    {
                        if (logger != null)
                            logger.LogEvent(
                                String.Format("Runtime references : File {0} is in the GAC : not copied",
                                              sourceFile, destinationFile),
                                EventLogEntryType.Information);
                        continue;
                    }

                    // The case-insensitive equality test keeps a file from being copied onto
                    // itself. A missing destination gets the minimal date from
                    // File.GetLastWriteTime, so it is always copied.
                    if (!destinationFile.CompareEqualsIgnoreCase(sourceFile) && File.GetLastWriteTime(sourceFile) > File.GetLastWriteTime(destinationFile))
                    {
                        Utils.CopyFile(sourceFile, destinationFile);
                        // Clears the read-only flag the copy may have carried, so a later
                        // overwrite can replace the file.
                        Utils.UnsetReadOnly(destinationFile);

                        if (logger != null)
                            logger.LogEvent(
                                String.Format("Runtime references : Copy file {0} to {1}",
                                              sourceFile, destinationFile), EventLogEntryType.Information);

                        // Companion .pdb and .xml files are copied by extension when they exist.
                        string sourcePdb = Path.ChangeExtension(sourceFile, ".pdb");
                        string destPdb = Path.ChangeExtension(destinationFile, ".pdb");
                        if (File.Exists(sourcePdb)) Utils.CopyFile(sourcePdb, destPdb);
                        Utils.UnsetReadOnly(destPdb);

                        string sourceXml = Path.ChangeExtension(sourceFile, ".xml");
                        string destXml = Path.ChangeExtension(destinationFile, ".xml");
                        if (File.Exists(sourceXml)) Utils.CopyFile(sourceXml, destXml);
                        Utils.UnsetReadOnly(destXml);
                    }
		        }
		        catch (Exception ex)
		        {
		            // Any failure is logged and skips only this reference; the loop goes on with
		            // the next one.
		            if (logger!= null)
		                logger.LogEventException(String.Format("Runtime references : Error when copying file {0} to {1}",
		                         sourceFile, destinationFile), ex);
		        }
            }


		}
	}
}
