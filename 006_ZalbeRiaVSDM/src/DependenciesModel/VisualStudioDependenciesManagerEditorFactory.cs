using System;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace ZalbeRia.VSDM.DependenciesModel
{
    /// <summary>
    /// Editor factory of the .cdm files: creates the document data and its diagram view.
    /// The package registers it (RegisterEditorFactory) so that Visual Studio opens .cdm files with it.
    /// </summary>
    [Guid(Constants.VisualStudioDependenciesManagerEditorFactoryId)]
    public partial class VisualStudioDependenciesManagerEditorFactory : IVsEditorFactory
    {
        private IServiceProvider serviceProvider;

        /// <summary>
        /// Constructs a new VisualStudioDependenciesManagerEditorFactory.
        /// </summary>
        /// <param name="serviceProvider">Service provider used to access VS services (the package).</param>
        public VisualStudioDependenciesManagerEditorFactory(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        /// <summary>
        /// Creates a new document data for the given file.
        /// </summary>
        public virtual ModelingDocData CreateDocData(string fileName, IVsHierarchy hierarchy, uint itemId)
        {
            return new VisualStudioDependenciesManagerDocData(this.serviceProvider, typeof(VisualStudioDependenciesManagerEditorFactory).GUID);
        }

        /// <summary>
        /// Creates the view of a document data.
        /// </summary>
        public virtual ModelingDocView CreateDocView(ModelingDocData docData, string physicalView, out string editorCaption)
        {
            // Return our editor caption.
            editorCaption = string.Empty;
            return new VisualStudioDependenciesManagerDocView(docData, this.serviceProvider);
        }

        #region IVsEditorFactory
        public int SetSite(Microsoft.VisualStudio.OLE.Interop.IServiceProvider psp)
        {
            return VSConstants.S_OK;
        }

        public int Close()
        {
            return VSConstants.S_OK;
        }

        public int MapLogicalView(ref Guid rguidLogicalView, out string pbstrPhysicalView)
        {
            // Only the designer view (the primary one) is supported.
            pbstrPhysicalView = null;
            return rguidLogicalView == VSConstants.LOGVIEWID_Primary || rguidLogicalView == VSConstants.LOGVIEWID_Designer ? VSConstants.S_OK : VSConstants.E_NOTIMPL;
        }

        public int CreateEditorInstance(uint grfCreateDoc, string pszMkDocument, string pszPhysicalView, IVsHierarchy pvHier, uint itemid, IntPtr punkDocDataExisting,
            out IntPtr ppunkDocView, out IntPtr ppunkDocData, out string pbstrEditorCaption, out Guid pguidCmdUI, out int pgrfCDW)
        {
            ppunkDocView = IntPtr.Zero;
            ppunkDocData = IntPtr.Zero;
            pguidCmdUI = typeof(VisualStudioDependenciesManagerEditorFactory).GUID;
            pgrfCDW = 0;
            pbstrEditorCaption = null;

            ModelingDocData docData;
            if (punkDocDataExisting != IntPtr.Zero)
            {
                // The document is already open: its document data must be ours.
                docData = Marshal.GetObjectForIUnknown(punkDocDataExisting) as VisualStudioDependenciesManagerDocData;
                if (docData == null)
                {
                    return VSConstants.VS_E_INCOMPATIBLEDOCDATA;
                }
            }
            else
            {
                docData = this.CreateDocData(pszMkDocument, pvHier, itemid);
            }

            ModelingDocView docView = this.CreateDocView(docData, pszPhysicalView, out pbstrEditorCaption);
            ppunkDocView = Marshal.GetIUnknownForObject(docView);
            ppunkDocData = Marshal.GetIUnknownForObject(docData);
            return VSConstants.S_OK;
        }
        #endregion
    }
}
