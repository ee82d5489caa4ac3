/*
 * Gathers the project references a model needs. The base visitor calls back with a
 * ReferenceContext for each artifact, installer, assembly and project it reaches. Each callback
 * may turn that element into an IProjectReference, depending on the context's Scope, and adds it
 * to the References set, which callers read after the visit. Artifacts and installer commands
 * become file references to paths that exist on disk, while assemblies and projects go through
 * context.CreateProjectReference. Every callback except the installer one returns true; the
 * installer one passes on the base class's answer.
 */
namespace ZalbeRia.VSDM.DependenciesModel
{
    using System;
    using ZalbeRia.VSDM.VisualStudio;
    using System.IO;
    using System.Collections.Generic;
    using ZalbeRia.VSDM.Reflection;
    using ZalbeRia.VSDM.Utilities;
    using ZalbeRia.VSDM.Utilities.Reflection;

    public class ReferenceVisitor : BaseReferenceVisitor
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ReferenceVisitor"/> class.
        /// </summary>
        /// <param name="serviceprovider">The serviceprovider.</param>
        public ReferenceVisitor(IServiceProvider serviceprovider)
            : base(serviceprovider)
        {
            this.References = new HashSet<IProjectReference>();
        }
        #endregion
        /// <summary>
        /// Created empty in the constructor and grown only through AddReference, so it accumulates
        /// across every element this instance visits.
        /// </summary>
        public HashSet<IProjectReference> References { get; private set; }

        private void AddReference(IProjectReference pref)
        {
            // Null inputs are dropped, so CreateProjectReference results can be passed in
            // unchecked.
            if (pref != null)
            {
                this.References.Add(pref);
            }
        }

        /// <summary>
        /// Called when [accept artifact].
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="artifact">The artifact.</param>
        /// <returns></returns>
        protected override bool AcceptArtifact(ReferenceContext context, ArtifactElement artifact)
        {
            // Artifacts are collected only in External or Topological scope; any other scope falls
            // through to return true without adding anything.
            if (context.Scope == ReferenceScope.External || context.Scope == ReferenceScope.Topological)
            {
                var solution = artifact.Store.GetService<ISolutionManagerService>();
                if (solution != null)
                {
                    string absolutePath = null;
                    // The raw FilePath is used as is only when that file exists and the scope is
                    // External; for Topological scope, or a missing file, the path is resolved
                    // through the context instead.
                    if (File.Exists(artifact.FilePath) && context.Scope == ReferenceScope.External)
                    {
                        absolutePath = artifact.FilePath;
                    }
                    else
                    {
                        absolutePath = context.ResolvePath(artifact.FilePath);
                        if (!File.Exists(absolutePath))
                        {
                            // If the resolved full path does not exist, only the file name is
                            // resolved as a second try, e.g. a FilePath of lib\a.dll falls back to
                            // resolving a.dll.
                            absolutePath = context.ResolvePath(Path.GetFileName(artifact.FilePath));
                        }
                    }
                    // A reference is added only for a non-empty path that exists, so an artifact
                    // that cannot be resolved is skipped without error.
                    if (!string.IsNullOrEmpty(absolutePath) && File.Exists(absolutePath))
                    {
                        Reflection.ProjectReference pref = new Reflection.ProjectReference
                            {
                                FullPath = absolutePath,
                                Type = ReferenceType.File
                            };
                        this.AddReference(pref);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Called when [accept installer].
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="installer">The installer.</param>
        /// <returns></returns>
        protected override bool AcceptInstaller(ReferenceContext context, Installer installer)
        {
            if (context.Scope == ReferenceScope.External)
            {
                try
                {
                    // The command must parse as an absolute URI; a null, relative or malformed
                    // command throws here and the empty catch skips it.
                    var installerUrl = new Uri(installer.Command);
                    var isLocalFile = installerUrl.IsFile;
                    // Only a local file URI that exists on disk becomes a reference, and the raw
                    // Command string, not the URI, is stored as the path.
                    if (isLocalFile && File.Exists(installer.Command))
                    {
                        Reflection.ProjectReference pref = new Reflection.ProjectReference
                        {
                            FullPath = installer.Command,
                            Type = ReferenceType.File
                        };
                        this.AddReference(pref);
                    }
                }
                catch { }
            }
            // Unlike the other callbacks, the result comes from the base implementation.
            return base.AcceptInstaller(context, installer);
        }

        /// <summary>
        /// Called when [accepted assembly].
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="assembly">The assembly.</param>
        /// <returns></returns>
        protected override bool AcceptAssembly(ReferenceContext context, AssemblyElement assembly)
        {
            // Assemblies are added in every scope except Topological, where only those whose
            // strong name is not in the GAC are added.
            if (context.Scope != ReferenceScope.Topological || !assembly.StrongName.IsInGac())
            {
                this.AddReference(context.CreateProjectReference(assembly));
            }
            return true;
        }

        /// <summary>
        /// Called when [accept project].
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="project">The project.</param>
        /// <returns></returns>
        protected override bool AcceptProject(ReferenceContext context, VSProjectElement project)
        {
            // Projects are added whatever the scope.
            this.AddReference(context.CreateProjectReference(project));
            return true;
        }

        /// <summary>
        /// Gets the external model.
        /// </summary>
        /// <param name="port">The port.</param>
        /// <returns></returns>
        public override DependencyModel GetExternalModel(ExternalComponentPort port)
        {
            var ec = port.ExternalComponent;
            var ecModel = ec.ReferencedModel;
            // A missing referenced model is logged with the component's name, moniker and version,
            // and null is still returned, so callers must check for it.
            if (ecModel == null)
            {
                this.LogError("Unable to load the model {0} (id:{1}, version:{2})", ec.Name, ec.ModelMoniker.ToString(), ec.Version);
            }
            return ecModel;
        }
    }
}
