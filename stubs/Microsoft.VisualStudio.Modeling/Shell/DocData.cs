// Stand-in for the DSL modeling SDK (not served by any registry): the document data of a modeling designer. It keeps
// the store, the file name and the dirty flag, and calls the Load/Save hooks that generated and custom doc data
// classes override; Visual Studio's running document table is not involved. Its validation controller reports into
// the Error List through task items of an output window pane.
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Modeling.Validation;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.Modeling.Shell
{
	/// <summary>The document data of an editor: file name, dirty flag, load and save.</summary>
	public abstract class DocData : IDisposable
	{
		private readonly IServiceProvider serviceProvider;
		private readonly Guid editorFactoryId;
		private int dirty;

		protected DocData(IServiceProvider serviceProvider, Guid editorFactoryId)
		{
			this.serviceProvider = serviceProvider;
			this.editorFactoryId = editorFactoryId;
		}

		public IServiceProvider ServiceProvider { get { return serviceProvider; } }
		public Guid EditorFactoryId { get { return editorFactoryId; } }
		public string FileName { get; protected set; }
		public bool IsLoading { get; private set; }

		/// <summary>Raised after a document has been loaded.</summary>
		public event EventHandler DocumentLoaded;
		/// <summary>Raised when the document is closing.</summary>
		public event EventHandler DocumentClosing;

		/// <summary>Opens the document: remembers the file name, runs Load, then OnDocumentLoaded; returns S_OK.</summary>
		protected virtual int LoadDocData(string fileName, bool isReload)
		{
			FileName = fileName;
			IsLoading = true;
			try
			{
				Load(fileName, isReload);
			}
			finally
			{
				IsLoading = false;
			}
			dirty = 0;
			OnDocumentLoaded(EventArgs.Empty);
			return VSConstants.S_OK;
		}

		/// <summary>Host entry (IVsPersistDocData.LoadDocData).</summary>
		public int LoadDocData(string fileName)
		{
			return LoadDocData(fileName, false);
		}

		/// <summary>Host entry (IVsPersistDocData.ReloadDocData).</summary>
		public int ReloadDocData(uint flags)
		{
			return LoadDocData(FileName, true);
		}

		/// <summary>Reads the file into the document.</summary>
		protected virtual void Load(string fileName, bool isReload)
		{
		}

		protected virtual void OnDocumentLoaded(EventArgs e)
		{
			OnDocumentLoaded();
			EventHandler handler = DocumentLoaded;
			if (handler != null) handler(this, e);
		}

		protected virtual void OnDocumentLoaded()
		{
		}

		/// <summary>Writes the document to a file (IVsPersistDocData.SaveDocData / IPersistFileFormat.Save).</summary>
		public int Save(string fileName, int remember, uint formatIndex)
		{
			if (string.IsNullOrEmpty(fileName))
			{
				fileName = FileName;
			}
			Save(fileName);
			if (remember != 0 || fileName == FileName)
			{
				FileName = fileName;
				dirty = 0;
			}
			return VSConstants.S_OK;
		}

		/// <summary>Writes the document to the file.</summary>
		protected virtual void Save(string fileName)
		{
		}

		public int IsDocDataDirty(out int isDirty)
		{
			isDirty = dirty;
			return VSConstants.S_OK;
		}

		public int SetDocDataDirty(int isDirty)
		{
			dirty = isDirty;
			return VSConstants.S_OK;
		}

		/// <summary>Closes the document (IVsPersistDocData.Close).</summary>
		public virtual int Close()
		{
			OnDocumentClosing(EventArgs.Empty);
			Dispose();
			return VSConstants.S_OK;
		}

		protected virtual void OnDocumentClosing(EventArgs e)
		{
			EventHandler handler = DocumentClosing;
			if (handler != null) handler(this, e);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
		}
	}

	/// <summary>The document data of a modeling designer: a store holding the model and its diagram.</summary>
	public abstract class ModelingDocData : DocData
	{
		private Store store;

		protected ModelingDocData(IServiceProvider serviceProvider, Guid editorFactoryId)
			: base(serviceProvider, editorFactoryId)
		{
		}

		/// <summary>The store, created on first use with this document's service provider and domain models.</summary>
		public Store Store
		{
			get
			{
				if (store == null)
				{
					store = new Store(ServiceProvider, new List<Type>(GetDomainModels()).ToArray());
				}
				return store;
			}
		}

		/// <summary>The domain models the store is created with.</summary>
		protected virtual IList<Type> GetDomainModels()
		{
			return Type.EmptyTypes;
		}

		/// <summary>The root element of the model, set by Load.</summary>
		public ModelElement RootElement { get; protected set; }

		/// <summary>The validation controller of the document, set by the designer's doc data; null when none.</summary>
		public ValidationController ValidationController { get; protected set; }

		protected override void Dispose(bool disposing)
		{
			if (disposing && store != null)
			{
				store.Dispose();
				store = null;
			}
			base.Dispose(disposing);
		}
	}

	/// <summary>
	/// The validation controller of a designer's document: each message goes to the Error List as a task item of the
	/// validation pane of the output window, and clearing the messages clears that pane.
	/// </summary>
	public class VsValidationController : ValidationController
	{
		private static readonly Guid PaneGuid = new Guid("9d3e6b1a-4f27-4c85-a0d2-6e1b7c5f3a48");

		public VsValidationController(IServiceProvider serviceProvider)
		{
			AddObserver(new ErrorListObserver(serviceProvider));
		}

		private sealed class ErrorListObserver : ValidationMessageObserver
		{
			private readonly IServiceProvider serviceProvider;

			public ErrorListObserver(IServiceProvider serviceProvider) { this.serviceProvider = serviceProvider; }

			private IVsOutputWindowPane Pane
			{
				get
				{
					IVsOutputWindow window = serviceProvider != null ? serviceProvider.GetService(typeof(SVsOutputWindow)) as IVsOutputWindow : null;
					if (window == null) return null;
					Guid guid = PaneGuid;
					IVsOutputWindowPane pane;
					if (window.GetPane(ref guid, out pane) != VSConstants.S_OK || pane == null)
					{
						window.CreatePane(ref guid, "Validation", 1, 1);
						window.GetPane(ref guid, out pane);
					}
					return pane;
				}
			}

			protected override void OnValidationMessageAdded(ValidationMessage m)
			{
				IVsOutputWindowPane pane = Pane;
				if (pane == null) return;
				VSTASKPRIORITY priority = m.Type == ViolationType.Error ? VSTASKPRIORITY.TP_HIGH : m.Type == ViolationType.Warning ? VSTASKPRIORITY.TP_NORMAL : VSTASKPRIORITY.TP_LOW;
				pane.OutputTaskItemString(m + Environment.NewLine, priority, VSTASKCATEGORY.CAT_BUILDCOMPILE, m.Code,
					(int)_vstaskbitmap.BMP_COMPILE, m.File ?? string.Empty, (uint)m.Line, m.Description);
			}

			protected override void OnValidationMessagesCleared()
			{
				IVsOutputWindowPane pane = Pane;
				if (pane != null) pane.Clear();
			}
		}
	}
}
