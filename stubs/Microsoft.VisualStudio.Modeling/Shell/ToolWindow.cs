// Stand-in for the DSL modeling SDK (not served by any registry): tool windows and the package that keeps them.
// The window's frame comes from the host's IVsUIShell, when it serves one.
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Reflection;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.Modeling.Shell
{
	/// <summary>A tool window of a modeling package: a window pane with a title and a bitmap.</summary>
	public abstract class ToolWindow : ToolWindowPane
	{
		private readonly IServiceProvider serviceProvider;

		protected ToolWindow(IServiceProvider serviceProvider) : base(serviceProvider)
		{
			this.serviceProvider = serviceProvider;
		}

		public IServiceProvider ServiceProvider { get { return serviceProvider; } }

		public abstract string WindowTitle { get; }

		/// <summary>Resource id of the bitmap strip of the window.</summary>
		protected virtual int BitmapResource { get { return 0; } }

		/// <summary>Index of the window's image in the strip.</summary>
		protected new virtual int BitmapIndex { get { return 0; } }

		/// <summary>Copies the title and bitmap to the pane, as the shell reads them when it shows the window.</summary>
		public override void OnToolWindowCreated()
		{
			base.OnToolWindowCreated();
			Caption = WindowTitle;
			BitmapResourceID = BitmapResource;
			base.BitmapIndex = BitmapIndex;
		}
	}

	/// <summary>A package of a modeling designer: keeps one instance of each of its tool windows.</summary>
	public abstract class ModelingPackage : Package
	{
		private readonly Dictionary<Type, ToolWindow> toolWindows = new Dictionary<Type, ToolWindow>();

		/// <summary>The tool window of that type; created (with this package as its service provider) when asked to.</summary>
		public ToolWindow GetToolWindow(Type toolWindowType, bool create)
		{
			ToolWindow window;
			if (!toolWindows.TryGetValue(toolWindowType, out window) && create)
			{
				window = (ToolWindow)Activator.CreateInstance(toolWindowType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
					null, new object[] { this }, null);
				window.Package = this;
				toolWindows[toolWindowType] = window;
				IVsUIShell shell = GetService(typeof(SVsUIShell)) as IVsUIShell;
				if (shell != null)
				{
					IVsWindowFrame frame;
					Guid empty = Guid.Empty, slot = toolWindowType.GUID;
					shell.CreateToolWindow((uint)__VSCREATETOOLWIN.CTW_fInitNew, 0, window, ref empty, ref slot, ref empty, null,
						window.WindowTitle, null, out frame);
					window.Frame = frame; // the pane's Frame setter calls OnToolWindowCreated
				}
				else
				{
					window.OnToolWindowCreated();
				}
			}
			return window;
		}

		/// <summary>The tool window of type T, created when asked to.</summary>
		public T GetToolWindow<T>(bool create) where T : ToolWindow
		{
			return (T)GetToolWindow(typeof(T), create);
		}
	}

	/// <summary>A menu command whose status handler runs before each status query.</summary>
	public class DynamicStatusMenuCommand : OleMenuCommand
	{
		public DynamicStatusMenuCommand(EventHandler statusHandler, EventHandler invokeHandler, CommandID id)
			: base(invokeHandler, null, statusHandler, id)
		{
		}
	}
}
