/*
 * Opens the repository tool window: Execute gets the modeling package from the service provider,
 * has it return or create the window, and shows that window's frame.
 */
using System;
using Microsoft.VisualStudio.Shell;
using VSDMPackage = ZalbeRia.VSDM.Repository.Package.RepositoryWindow;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Modeling.Shell;

namespace ZalbeRia.VSDM.Repository
{
	class ShowRepositoryExplorerCommand : VSDMBaseCommand
	{
		private const int cmdidRepositoryExplorer = 0x101;
		public ShowRepositoryExplorerCommand(System.IServiceProvider serviceProvider)
			: base(serviceProvider, cmdidRepositoryExplorer)
		{
		}
		public override void Execute()
		{
			Microsoft.VisualStudio.Modeling.Shell.ModelingPackage thisPackage = ServiceProvider.GetService(typeof(global::Microsoft.VisualStudio.Shell.Package)) as Microsoft.VisualStudio.Modeling.Shell.ModelingPackage;

			// Passing true makes the package create the window when it does not exist yet.
			ToolWindow window = thisPackage.GetToolWindow(typeof(VSDMPackage), true);
			if (window == null || window.Frame == null)
			{
				throw new NotSupportedException("Can not create window");
			}
			IVsWindowFrame windowFrame = (IVsWindowFrame)window.Frame;
			// Show returns an HRESULT, and ThrowOnFailure turns a failing code into an exception.
			ErrorHandler.ThrowOnFailure(windowFrame.Show());
		}
	}
}
