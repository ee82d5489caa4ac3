/*
 * Hosts a repository tree control in a Visual Studio tool window, with a fixed title and fixed
 * bitmap settings. The control is created on first access and initialized with the window's
 * service provider the first time the shell asks for the window.
 */
using System;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Modeling.Shell;

namespace ZalbeRia.VSDM.Repository.Package
{
	/// <summary>
	/// This allows to create an Extension DSLPackage window
	/// Used sample : http://www.developer.com/net/asp/article.php/3592661
	/// </summary>
	[Guid("087b1343-5ad5-4847-9d84-8b1228efb696")]
	public class RepositoryWindow : ToolWindow
	{
		RepositoryTreeControl control;

		public RepositoryWindow(ModelingPackage package) : base(package) { }

		RepositoryTreeControl TreeControl
		{
			get
			{
				// Created once with false and kept for the window's lifetime.
				if (control == null) control = new RepositoryTreeControl(false);
				return control;
			}
		}

		protected override int BitmapIndex
		{
			get { return 0; }
		}

		protected override int BitmapResource
		{
			get { return 301; }
		}

		public override string WindowTitle
		{
			get { return "VSDM Repository"; }
		}

		public override IWin32Window Window
		{
			get
			{
				var tree = TreeControl;
				// Initialization runs once; later reads return the control already initialized.
				if (!tree.IsInitialized)
				{
					tree.Initialize(ServiceProvider, null);
				}
				return tree;
			}
		}
	}
}
