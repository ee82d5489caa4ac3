using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using ZalbeRia.Candle.SystemModel.Commands;

namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>
	/// The package of the Candle designer, which Visual Studio loads: it gives the designer's code the shell
	/// (<see cref="ServiceLocator"/>), creates the toolbox helper and adds the menu commands of the diagram's shapes.
	/// </summary>
	[Guid(PackageGuidString)]
	[PackageRegistration(UseManagedResourcesOnly = true)]
	public sealed class CandlePackage : ModelingPackage
	{
		public const string PackageGuidString = "3d32b474-c3dd-4f10-8b7e-69cddfbf9f94";

		/// <summary>The command group of the designer's menu commands.</summary>
		public static readonly Guid CommandSetGuid = new Guid("035eaf8f-e0db-4b46-b4db-9e2524ccffbe");

		public const int cmdidShowDependencies = 0x100, cmdidShowDocumentation = 0x101;

		private CandleToolboxHelper toolboxHelper;

		protected override void Initialize()
		{
			base.Initialize();

			ServiceLocator.Instance.ServiceProvider = this;
			ServiceLocator.Instance.ShellHelper = new ShellHelper(this);
			toolboxHelper = new CandleToolboxHelper(this);

			IMenuCommandService menuCommandService = (IMenuCommandService)GetService(typeof(IMenuCommandService));
			AddCommand(menuCommandService, cmdidShowDependencies, selection => new ShowDependenciesCommand(selection, CurrentFileName));
			AddCommand(menuCommandService, cmdidShowDocumentation, selection => new ShowDocumentationCommand(selection));
		}

		/// <summary>The toolbox items of the designer.</summary>
		public IList<ModelingToolboxItem> CreateToolboxItems()
		{
			return toolboxHelper.CreateToolboxItems();
		}

		/// <summary>A menu command that runs the designer's command made for the selected shape, when that one is enabled.</summary>
		private void AddCommand(IMenuCommandService menuCommandService, int id, Func<object, ICommand> create)
		{
			OleMenuCommand menuCommand = null;
			menuCommand = new OleMenuCommand(delegate
				{
					ICommand command = create(SingleSelection);
					if (command.Enabled) command.Exec();
				}, new CommandID(CommandSetGuid, id));
			menuCommand.BeforeQueryStatus += delegate
				{
					ICommand command = create(SingleSelection);
					menuCommand.Visible = command.Visible();
					menuCommand.Enabled = command.Enabled;
				};
			menuCommandService.AddCommand(menuCommand);
		}

		private IMonitorSelectionService MonitorSelection
		{
			get { return GetService(typeof(IMonitorSelectionService)) as IMonitorSelectionService; }
		}

		/// <summary>The only selected object, or null when none or several are selected.</summary>
		private object SingleSelection
		{
			get
			{
				IMonitorSelectionService monitor = MonitorSelection;
				ICollection selection = monitor != null ? monitor.CurrentSelection : null;
				if (selection == null || selection.Count != 1) return null;
				foreach (object o in selection) return o;
				return null;
			}
		}

		/// <summary>The file of the current document.</summary>
		private string CurrentFileName
		{
			get
			{
				IMonitorSelectionService monitor = MonitorSelection;
				ModelingDocView view = monitor != null ? monitor.CurrentDocumentView as ModelingDocView : null;
				return view != null && view.DocData != null ? view.DocData.FileName : null;
			}
		}

		/// <summary>Opens URLs in the shell's web browser.</summary>
		private sealed class ShellHelper : IShellHelper
		{
			private readonly IServiceProvider serviceProvider;

			public ShellHelper(IServiceProvider serviceProvider)
			{
				this.serviceProvider = serviceProvider;
			}

			public void Navigate(string url)
			{
				IVsWebBrowsingService browser = serviceProvider.GetService(typeof(SVsWebBrowsingService)) as IVsWebBrowsingService;
				if (browser != null)
				{
					IVsWindowFrame frame;
					browser.Navigate(url, 0, out frame);
				}
			}
		}
	}
}
