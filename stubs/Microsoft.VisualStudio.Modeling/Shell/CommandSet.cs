// Stand-in for the DSL modeling SDK (not served by any registry): the command set of a modeling designer. It keeps its
// menu commands and adds them to the package's menu command service; the current document and selection come from
// the IMonitorSelectionService that the host provides. Its Validate and Validate All handlers run the current document's
// validation controller (category Menu).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Validation;

namespace Microsoft.VisualStudio.Modeling.Shell
{
	/// <summary>What is current in the shell: the active document view and the active window's selection.</summary>
	[System.Runtime.InteropServices.Guid("5a2f3c1e-8d44-4b7a-9c61-2f0e7d3b9a15")]
	public interface IMonitorSelectionService
	{
		object CurrentDocumentView { get; }
		object CurrentWindow { get; }
		ICollection CurrentSelection { get; }
	}

	/// <summary>A settable IMonitorSelectionService for hosts.</summary>
	public class MonitorSelectionService : IMonitorSelectionService
	{
		public object CurrentDocumentView { get; set; }
		public object CurrentWindow { get; set; }
		/// <summary>The active window's selection; the current document view's when not set.</summary>
		public ICollection CurrentSelection
		{
			get
			{
				if (currentSelection != null) return currentSelection;
				ModelingDocView view = CurrentDocumentView as ModelingDocView;
				return view != null ? view.GetSelectedComponents() : new object[0];
			}
			set { currentSelection = value; }
		}
		private ICollection currentSelection;
	}

	/// <summary>The commands that every modeling designer shares, in the modeling command group.</summary>
	public static class CommonModelingCommands
	{
		public static readonly Guid CommandSetGuid = new Guid("c4f1a8d2-6b3e-4e70-9a15-3d8e2b7c0f64");
		/// <summary>Validate: the selected elements.</summary>
		public static readonly CommandID Validate = new CommandID(CommandSetGuid, 0x0101);
		/// <summary>Validate All: every element of the document.</summary>
		public static readonly CommandID ValidateAll = new CommandID(CommandSetGuid, 0x0102);
	}

	public abstract class CommandSet
	{
		private readonly IServiceProvider serviceProvider;
		private IList<MenuCommand> menuCommands;

		protected CommandSet(IServiceProvider serviceProvider)
		{
			this.serviceProvider = serviceProvider;
		}

		protected IServiceProvider ServiceProvider { get { return serviceProvider; } }

		/// <summary>The commands added by Initialize.</summary>
		public IList<MenuCommand> MenuCommands { get { return menuCommands ?? new MenuCommand[0]; } }

		/// <summary>Collects the commands and adds them to the menu command service of the service provider.</summary>
		public virtual void Initialize()
		{
			menuCommands = GetMenuCommands();
			IMenuCommandService service = serviceProvider.GetService(typeof(IMenuCommandService)) as IMenuCommandService;
			if (service != null)
			{
				foreach (MenuCommand command in menuCommands)
				{
					service.AddCommand(command);
				}
			}
		}

		/// <summary>The commands of the designer; the base offers Delete.</summary>
		protected virtual IList<MenuCommand> GetMenuCommands()
		{
			List<MenuCommand> commands = new List<MenuCommand>();
			commands.Add(new DynamicStatusMenuCommand(new EventHandler(OnStatusDelete), new EventHandler(OnMenuDelete), StandardCommands.Delete));
			return commands;
		}

		private void OnStatusDelete(object sender, EventArgs e)
		{
			MenuCommand command = (MenuCommand)sender;
			command.Visible = true;
			command.Enabled = CurrentDocumentSelection.Count > 0;
		}

		private void OnMenuDelete(object sender, EventArgs e)
		{
			ProcessOnMenuDeleteCommand();
		}

		/// <summary>Deletes the selection; designers override it.</summary>
		protected virtual void ProcessOnMenuDeleteCommand()
		{
		}

		/// <summary>Validate and Validate All are offered when the current document has a validation controller.</summary>
		protected void OnStatusValidate(object sender, EventArgs e)
		{
			MenuCommand command = (MenuCommand)sender;
			command.Visible = true;
			command.Enabled = CurrentDocData != null && CurrentDocData.ValidationController != null;
		}

		/// <summary>Validates the selected elements (the whole document when the diagram or nothing is selected).</summary>
		protected void OnMenuValidate(object sender, EventArgs e)
		{
			List<ModelElement> elements = new List<ModelElement>();
			foreach (object o in CurrentDocumentSelection)
			{
				ShapeElement shape = o as ShapeElement;
				if (shape is Diagram) { elements.Clear(); break; }
				elements.Add(shape != null ? shape.ModelElement : o as ModelElement);
			}
			if (elements.Count == 0) OnMenuValidateModel(sender, e);
			else CurrentDocData.ValidationController.Validate(elements, ValidationCategories.Menu);
		}

		/// <summary>Validates every element of the current document.</summary>
		protected void OnMenuValidateModel(object sender, EventArgs e)
		{
			CurrentDocData.ValidationController.Validate(CurrentDocData.Store, ValidationCategories.Menu);
		}

		protected IMonitorSelectionService MonitorSelection
		{
			get { return serviceProvider.GetService(typeof(IMonitorSelectionService)) as IMonitorSelectionService; }
		}

		/// <summary>The selection of the active window.</summary>
		protected ICollection CurrentSelection
		{
			get
			{
				IMonitorSelectionService monitor = MonitorSelection;
				ICollection selection = monitor != null ? monitor.CurrentSelection : null;
				return selection ?? CurrentDocumentSelection;
			}
		}

		/// <summary>The only selected object, or null when none or several are selected.</summary>
		protected object SingleSelection
		{
			get
			{
				ICollection selection = CurrentSelection;
				if (selection.Count != 1) return null;
				foreach (object o in selection) return o;
				return null;
			}
		}

		/// <summary>The selection of the current document view.</summary>
		protected ICollection CurrentDocumentSelection
		{
			get
			{
				ModelingDocView view = CurrentModelingDocView;
				return view != null ? view.GetSelectedComponents() : new object[0];
			}
		}

		protected ModelingDocView CurrentModelingDocView
		{
			get
			{
				IMonitorSelectionService monitor = MonitorSelection;
				return monitor != null ? monitor.CurrentDocumentView as ModelingDocView : null;
			}
		}

		protected DiagramDocView CurrentDocView { get { return CurrentModelingDocView as DiagramDocView; } }

		protected ModelingDocData CurrentDocData
		{
			get
			{
				ModelingDocView view = CurrentModelingDocView;
				return view != null ? view.DocData : null;
			}
		}
	}
}
