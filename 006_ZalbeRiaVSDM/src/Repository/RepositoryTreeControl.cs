/*
 * Shows repository models in a tree of path folders, model names and versions, and lets the user
 * open, create, publish, remove, import or drag them. Initialize takes the services, wires the
 * background worker and starts the first load. Populate runs ListAllMetadata on that worker, then
 * PopulateTreeView rebuilds the tree through PopulateNode, applying the name-prefix filter and the
 * user-domain visibility rule. The static _beingUpdateTreeview counter is raised while a load
 * runs, so repository MetadataChanged events and further loads are ignored until the result is
 * shown; at other times those events patch single version nodes in place. Version nodes carry
 * their ModelInfo in Tag, which menu commands, selection events and drag-and-drop read back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.ComponentModel;
using System.Threading;
using ZalbeRia.VSDM.VisualStudio;
using System.IO;
using System.Security.Permissions;
using System.Reflection;
using ZalbeRia.VSDM.Utilities;

namespace ZalbeRia.VSDM.Repository
{
    /// <summary>
    /// Works in two modes: read-only, with no context menu, mouse-click or drag handling, or
    /// editable. In both modes, selecting a version node raises ModelSelected.
    /// </summary>
    public class RepositoryTreeControl : UserControl, IRepositoryTreeView
    {
        // Private constants
        const int NotLastVersionPackageImageIndex = 0;
        /// <summary>
        /// Folder nodes, including the root, use index 1. Package name nodes and last-version nodes
        /// use index 2, and older versions use index 0. The positions match the image keys set in
        /// InitializeComponent.
        /// </summary>
        const int FolderImageIndex = 1;
        const int PackageImageIndex = 2;

        #region private fields
        /// <summary>
        /// The menu items are created only when the control is not read-only; otherwise these
        /// fields stay null.
        /// </summary>
        private readonly MenuItem _getLastVersionMenuItem;
        private readonly ContextMenu _menu;
        private readonly MenuItem _propertiesMenuItem;
        private readonly MenuItem _publishMenuItem;
        private readonly MenuItem _removeLocalMenuItem;
        private readonly MenuItem _showDocumentationMenuItem;
        private readonly MenuItem _openModelMenuItem;
        private readonly MenuItem _createModelMenuItem;
        /// <summary>
        /// Case-insensitive name prefix applied in PopulateTreeView; null or empty shows every
        /// model.
        /// </summary>
        private string _filterName;

        /// <summary>
        /// IServiceProvider provided by VSSDK
        /// </summary>
        private IServiceProvider _serviceProvider;

        /// <summary>
        /// IRepositoryService provided by VSDM
        /// </summary>
        private IRepositoryService _repository;

        /// <summary>
        /// Absolute URI of the remote repository from settings, or null. It decides the footer text
        /// and whether Publish is offered.
        /// </summary>
        private string _remoteRepositoryUrl;
        /// <summary>
        /// User domain from the current profile. When it is set, non-public models show only if
        /// their path starts with it, ignoring case.
        /// </summary>
        private string _currentDomain;

        /// <summary>
        /// Used for initial node selection
        /// </summary>
        private AssemblyName _initialSelectedModel;

        /// <summary>
        /// Counts running treeview updates. While greater than zero, metadata
        /// changes and new population requests are ignored
        /// </summary>
        private static int _beingUpdateTreeview;

        /// <summary>
        /// The worker used to load the repository list asynchronously
        /// </summary>
        private readonly BackgroundWorker _worker = new BackgroundWorker();
        #endregion

        #region designer fields
        private IContainer components;
        private TreeView _treeCtrl;
        private ImageList imageList;
        private ToolStrip _header;
        private ToolStripButton btnRefresh;
        private ToolStripButton btnSelect;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private Panel mainPanel;
        private StatusStrip _footer;
        private ToolStripStatusLabel lbConnected;
        private ToolStripButton btnImport;
        #endregion

        /// <summary>
        /// Creates an empty (uninitialized) RepositoryTreeControl
        /// </summary>
        public RepositoryTreeControl()
            : this(false)
        {
        }

        /// <summary>
        /// Creates an empty (uninitialized) RepositoryTreeControl
        /// </summary>
        public RepositoryTreeControl(bool readOnly)
        {
            InitializeComponent();

            if (!readOnly)
            {
                _menu = new ContextMenu();
                _treeCtrl.ContextMenu = _menu;
                // Keeps the selected node highlighted while focus is on the context menu, so the
                // user sees which node a command applies to.
                _treeCtrl.HideSelection = false;

                _menu.Popup += menu_Popup;

                _createModelMenuItem = new MenuItem
                                           {
                                               Text = @"New model"
                                           };
                _createModelMenuItem.Click += createModel_Click;

                _openModelMenuItem = new MenuItem
                                         {
                                             Text = @"Open model"
                                         };
                _openModelMenuItem.Click += openModel_Click;

                _removeLocalMenuItem = new MenuItem
                                           {
                                               Text = @"Remove local"
                                           };
                _removeLocalMenuItem.Click += removeLocal_Click;

                _showDocumentationMenuItem = new MenuItem
                                                 {
                                                     Text = @"Show documentation"
                                                 };
                _showDocumentationMenuItem.Click += showDocumentation_Click;
                _showDocumentationMenuItem.Popup += showDocumentationMenuItem_Popup;

                _propertiesMenuItem = new MenuItem
                                          {
                                              Text = @"Properties"
                                          };
                _propertiesMenuItem.Click += properties_Click;

                _getLastVersionMenuItem = new MenuItem
                                              {
                                                  Text = @"Get last version"
                                              };
                _getLastVersionMenuItem.Click += getLastVersionMenuItem_Click;

                _publishMenuItem = new MenuItem
                                       {
                                           Text = @"Publish"
                                       };
                _publishMenuItem.Click += publish_Click;

                // Items appear in this order. menu_Popup only toggles their visibility and never
                // adds or removes items.
                _menu.MenuItems.AddRange(new[]
                                             {
                                                 _createModelMenuItem, _openModelMenuItem, _showDocumentationMenuItem,
                                                 _removeLocalMenuItem, _publishMenuItem, _propertiesMenuItem,
                                                 _getLastVersionMenuItem
                                             });
                _treeCtrl.ItemDrag += treeCtrl_ItemDrag;
                _treeCtrl.NodeMouseClick += treeCtrl_NodeMouseClick;
                _treeCtrl.NodeMouseDoubleClick += treeCtrl_NodeMouseDoubleClick;
            }

            // Wired in both modes, so ModelSelected is raised even for a read-only tree.
            _treeCtrl.AfterSelect += treeCtrl_AfterSelect;

            // CustomDispose runs when Dispose disposes components, through the InternalDisposer
            // wrapper.
            components.Add(new InternalDisposer(CustomDispose));
        }

        /// <summary>
        /// True once Initialize received a non-null provider, even if no repository service was
        /// found.
        /// </summary>
        public bool IsInitialized
        {
            get { return (_serviceProvider != null); }
        }

        /// <summary>
        /// Initializes the RepositoryTreeControl with a service provider
        /// </summary>
        /// <param name="serviceProvider">The IServiceProvider given by the VSSDK when a
        /// Repository window is created. Can be null (for designer or standalone window)</param>
        /// <remarks>Can also be null (if the RepositoryTreeControl is not bound to a project).
        /// However, utilities are not associated to the packages and the RepositoryTreePackages
        /// browser is standalone</remarks>
        public void Initialize(IServiceProvider serviceProvider, AssemblyName asmref)
        {
            // Stored before the early returns, so the initial selection is kept even without a
            // provider.
            _initialSelectedModel = asmref;
            _serviceProvider = serviceProvider;

            if (_serviceProvider == null)
                return;

            // Without a repository service the control stays empty: no worker handlers, no load
            // and no event subscriptions.
            _repository = _serviceProvider.GetService<IRepositoryService>();
            if (_repository == null)
                return;

            var profileService = _serviceProvider.GetService<IProfileService>();
            if (profileService != null)
            {
                var profile = profileService.GetCurrentUserProfile();
                _currentDomain = profile.UserDomain;
            }


            // The handlers must be attached before RefreshTreeView, which starts the worker
            // through Populate.
            _worker.WorkerSupportsCancellation = true;
            _worker.DoWork += worker_DoWork;
            _worker.RunWorkerCompleted += worker_RunWorkerCompleted;

            RefreshTreeView();

            // Subscribed after the load starts; events arriving while it runs are dropped anyway
            // by the counter check in the handler.
            _repository.MetadataChanged += ModelsMetadata_MetadataChanged;

            // Initialize settings
            var settings = _serviceProvider.GetService<IVSDMRepositorySettings>();
            if (settings != null)
            {
                // The remote URL is set after the load starts, but it is read only in
                // PopulateTreeView, once the worker's completion is handled.
                InitializeSettings(settings);
                settings.SettingsChanged += VSDMOptionsChanged;
            }
        }

        /// <summary>
        /// Cancels a pending load, ignoring any error from CancelAsync. It also unhooks from the
        /// repository and settings services, so they no longer call into the disposed control.
        /// </summary>
        private void CustomDispose(object sender, EventArgs e)
        {
            if (_worker != null)
            {
                try
                {
                    _worker.CancelAsync();
                }
                    // ReSharper disable EmptyGeneralCatchClause
                catch
                // ReSharper restore EmptyGeneralCatchClause
                {
                }
            }

            if (_repository != null)
            {
                _repository.MetadataChanged -= ModelsMetadata_MetadataChanged;
            }
            if (_serviceProvider == null)
                return;
            var settings = _serviceProvider.GetService<IVSDMRepositorySettings>();
            if (settings != null)
            {
                settings.SettingsChanged -= VSDMOptionsChanged;
            }
        }

        /// <summary>
        /// A Refresh action reloads the whole tree; any other action replaces just the version node
        /// for e.Metadata. Skipped while disposing or while a load runs, because PopulateTreeView
        /// will rebuild the tree from fresh data.
        /// </summary>
        private void ModelsMetadata_MetadataChanged(object sender, MetadataChangedEventArgs e)
        {
            if (Disposing || _beingUpdateTreeview > 0)
                return;
            if (e.Action == MetadataChangedEventArgs.MetadataAction.Refresh)
            {
                RefreshTreeView();
            }
            else
            {
                _treeCtrl.BeginUpdate();
                try
                {
                    TreeNode node = null;

                    // Search in tree for given ModelInfo node. ModelInfo nodes are flagged
                    // using Id and IdentifierVersionNumber. They are both unique (Id is primary key 
                    // on Server and attached ID is unique amongst local metadata)
                    node = FindNode(e);
                    if (node != null)
                    {
                        // Ok, node have been detected
                        // -> Remove parent from tree if this node is the last tree node
                        var parent = node.Parent;
                        // The version node is removed first, and each parent left without children
                        // is removed with it so no empty package or folder node remains.
                        node.Remove();
                        // Walking up may also remove the root when it empties;
                        // FindOrCreateRootNode then builds a new one below.
                        while ((parent != null) && parent.Nodes.Count == 0)
                        {
                            // The grandparent is saved before Remove detaches parent from it.
                            node = parent.Parent;
                            parent.Remove();
                            parent = node;
                        }
                    }

                    // Every action other than Local adds the node back with the new metadata. A
                    // Local action adds it back only when ExistsOnServer is true.
                    if ((e.Action != MetadataChangedEventArgs.MetadataAction.Local) || e.Metadata.ExistsOnServer)
                    {
                        node = PopulateNode(FindOrCreateRootNode(), e.Metadata);
                        node.EnsureVisible();
                    }
                }
                finally
                {
                    // Runs in finally so the nodes are re-sorted and EndUpdate lets the tree
                    // repaint even if population throws.
                    _treeCtrl.Sort();
                    _treeCtrl.EndUpdate();
                }
            }
        }

        /// <summary>
        /// Searches the whole tree for the key PopulateNode gives a version node: the text of Id
        /// followed by IdentifierVersionNumber. For example, Id 42 with number 7 gives "427".
        /// Returns the first match, or null.
        /// </summary>
        private TreeNode FindNode(MetadataChangedEventArgs e)
        {
            var name = e.Metadata.Id + e.Metadata.IdentifierVersionNumber;
            var nodes = _treeCtrl.Nodes.Find(name, true);
            if (nodes.Length > 0)
            {
                return nodes[0];
            }
            return null;
        }

        /// <summary>
        /// sender must be the settings service that raised the event, or the cast throws. Reloading
        /// through RefreshTreeView also resets the filter.
        /// </summary>
        private void VSDMOptionsChanged(object sender, EventArgs e)
        {
            var settings = (IVSDMRepositorySettings) sender;
            InitializeSettings(settings);
            RefreshTreeView();
        }

        private void InitializeSettings(IVSDMRepositorySettings settings)
        {
            // Kept as a string, so PopulateTreeView can test it with IsNullOrEmpty and store it as
            // the link Tag.
            _remoteRepositoryUrl = (settings.RemoteRepositoryUrl != null)
                                       ? settings.RemoteRepositoryUrl.AbsoluteUri
                                       : null;
        }

        #region control events
        /// <summary>
        /// The label is a link only when a remote URL is shown. Its Tag then holds that URL, which
        /// is passed as the argument of the started process.
        /// </summary>
        private void lbConnected_Click(object sender, EventArgs e)
        {
            var label = sender as ToolStripLabel;
            if ((label != null) && (label.IsLink))
            {
                Process.Start("IEXPLORE.EXE", label.Tag.ToString());
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            RefreshTreeView();
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            // btnSelect checks on click, so Checked already holds its new state here. Unchecked
            // clears the filter; checked asks for a prefix.
            if (!btnSelect.Checked)
            {
                _filterName = string.Empty;
            }
            else
            {
                var encodedSettings = new RepositoryFilterDialog();
                if (encodedSettings.ShowDialog() == DialogResult.Cancel)
                {
                    // Cancelling undoes the toggle, so the button state matches the unchanged
                    // filter.
                    btnSelect.Checked = false;
                    return;
                }

                _filterName = encodedSettings.StartsWith;
            }

            // The buttons stay disabled until PopulateTreeView re-enables them in its finally
            // block.
            btnRefresh.Enabled = false;
            btnSelect.Enabled = false;
            btnImport.Enabled = false;
            // Loads synchronously on the UI thread without forcing an update, unlike the
            // background load in Populate.
            PopulateTreeView(_repository.ListAllMetadata(false));
        }
        #endregion

        /// <summary>
        /// Starts a background load unless one is running, the control is disposing or the counter
        /// shows an update in progress. A skipped call does not store nameFilter.
        /// </summary>
        internal void Populate(bool forceUpdate, string nameFilter)
        {
            if (_worker.IsBusy || Disposing || _beingUpdateTreeview > 0)
                return;

            _filterName = nameFilter;

            // PopulateTreeView removes this placeholder again, because it clears the tree before
            // building a new root.
            _treeCtrl.Nodes.Clear();
            _treeCtrl.Nodes.Add("Loading...");

            // Raised before the worker starts, so MetadataChanged events during the load are
            // ignored; worker_RunWorkerCompleted lowers it again.
            Interlocked.Increment(ref _beingUpdateTreeview);
            _worker.RunWorkerAsync(forceUpdate);
        }

        /// <summary>
        /// Runs on a pool thread. An exception from ListAllMetadata is caught and leaves Result
        /// null, which PopulateTreeView shows as a bare root.
        /// </summary>
        private void worker_DoWork(Object sender, DoWorkEventArgs e)
        {
            var forceUpdate = (Boolean) (e.Argument);
            try
            {
                e.Result = _repository.ListAllMetadata(forceUpdate);
            }
                // ReSharper disable EmptyGeneralCatchClause
            catch
                // ReSharper restore EmptyGeneralCatchClause
            {
            }
        }

        /// <summary>
        /// Runs on the thread that started the worker. A null result still rebuilds the tree with
        /// only the root. The decrement in finally releases the counter even if population throws.
        /// </summary>
        private void worker_RunWorkerCompleted(Object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
                return;

            var metadatas = (List<ModelInfo>) e.Result;
            try
            {
                PopulateTreeView(metadatas);
            }
            finally
            {
                Interlocked.Decrement(ref _beingUpdateTreeview);
            }
        }

        /// <summary>
        /// Rebuilds the whole tree. The footer text is set first; then each model that passes the
        /// name-prefix filter and the domain rule is added through PopulateNode. Null input leaves
        /// only the root, unexpanded.
        /// </summary>
        private void PopulateTreeView(List<ModelInfo> metadatas)
        {
            if (Disposing)
                return;

            // Plain text by default. With a remote URL, the label becomes a link whose Tag holds
            // the URL for lbConnected_Click.
            lbConnected.Text = @"[No remote repository]";
            lbConnected.IsLink = false;
            if (!string.IsNullOrEmpty(_remoteRepositoryUrl))
            {
                lbConnected.Text = string.Concat("Remote repository at ", _remoteRepositoryUrl);
                lbConnected.IsLink = true;
                lbConnected.Tag = _remoteRepositoryUrl;
            }

            _treeCtrl.BeginUpdate();
            // Clearing must come before FindOrCreateRootNode; otherwise the "Loading..." node or
            // an old root would be reused as the root.
            _treeCtrl.Nodes.Clear();
            try
            {
                TreeNode root = FindOrCreateRootNode();

                if (metadatas != null)
                {
                    TreeNode newNode;
                    foreach (ModelInfo metadata in metadatas)
                    {
                        if (string.IsNullOrEmpty(_filterName) ||
                            metadata.Name.StartsWithIgnoreCase(_filterName))
                        {
                            if (string.IsNullOrEmpty(_currentDomain) ||
                                metadata.Visibility == Visibility.Public ||
                                metadata.Path.StartsWithIgnoreCase(_currentDomain))
                            {
                                newNode = PopulateNode(root, metadata);
                                if (_initialSelectedModel != null &&
                                    _initialSelectedModel.Name.CompareEqualsIgnoreCase(metadata.Name) &&
                                    _initialSelectedModel.Version.ToString() == metadata.Version)
                                {
                                    _treeCtrl.SelectedNode = newNode;
                                    newNode.EnsureVisible();
                                }
                            }
                        }
                    }
                    root.Expand();
                }
            }
            finally
            {
                // Runs whatever happens, so the tree repaints and the buttons disabled by
                // RefreshTreeView or btnSelect_Click are enabled again.
                _treeCtrl.Sort();
                _treeCtrl.EndUpdate();
                btnRefresh.Enabled = true;
                btnSelect.Enabled = true;
                btnImport.Enabled = true;
            }
        }

        /// <summary>
        /// The first top-level node is taken as the root. A new root gets no Name, so key lookups
        /// with Find never return it.
        /// </summary>
        private TreeNode FindOrCreateRootNode()
        {
            if (_treeCtrl.Nodes.Count > 0)
                return _treeCtrl.Nodes[0];

            var root = new TreeNode("Repository");
            root.ImageIndex = root.SelectedImageIndex = FolderImageIndex;
            _treeCtrl.Nodes.Add(root);

            return root;
        }

        /// <summary>
        /// Recursively populates the given treenode with given packages.
        /// </summary>
        /// <param name="tvRoot"></param>
        /// <param name="data"></param>
        private static TreeNode PopulateNode(TreeNode tvRoot, ModelInfo data)
        {
            // Both separator kinds split the path and empty parts are dropped, so "Domain\Sub/"
            // gives folder Domain, then Sub. Each folder is looked up by Name under its parent and
            // created when missing.
            var directories = data.Path.Split(new[] { '\\', '/' },
                                              StringSplitOptions.RemoveEmptyEntries);
            var parent = tvRoot;
            TreeNode newNode;
            foreach (var d in directories)
            {
                var subnodes = parent.Nodes.Find(d, false);
                if (subnodes == null || subnodes.Length == 0)
                {
                    newNode = new TreeNode(d);
                    newNode.Name = d;
                    newNode.SelectedImageIndex = newNode.ImageIndex = FolderImageIndex;
                    parent.Nodes.Add(newNode);
                }
                else
                {
                    newNode = subnodes[0];
                }
                
                parent = newNode;
            }

            // Under the last folder, one node per model name groups that model's versions; it is
            // reused when already present.
            var subnode2 = parent.Nodes.Find(data.Name, false);
            if (subnode2 == null || subnode2.Length == 0)
            {
                newNode = new TreeNode(data.Name);
                newNode.Name = data.Name; 
                newNode.SelectedImageIndex = newNode.ImageIndex = PackageImageIndex;
                parent.Nodes.Add(newNode);
            }
            else
            {
                newNode = subnode2[0];
            }
            parent = newNode;

            // A child whose Name equals IdentifierVersionNumber is reused; otherwise a new unnamed
            // node is added.
            var subnode3 = parent.Nodes.Find(data.IdentifierVersionNumber, false);
            if (subnode3 == null || subnode3.Length == 0)
            {
                newNode = new TreeNode();
                parent.Nodes.Add(newNode);
            }
            else
            {
                newNode = subnode3[0];
            }

            parent = newNode;
            // This Name is the key FindNode searches for when metadata changes.
            parent.Name = data.Id + data.IdentifierVersionNumber;
            parent.Text = string.Format("{0} [{1}]", data.Version.ToString(), data.Location);
            parent.SelectedImageIndex = parent.ImageIndex = data.IsLastVersion
                                                                   ? PackageImageIndex
                                                                   : NotLastVersionPackageImageIndex;
            if (!string.IsNullOrEmpty(data.Description))
            {
                if (data.Description.Length > 50)
                {
                    parent.Text = string.Format("{0} - {1}...", parent.Text, data.Description.Substring(0, 50));
                }
                else
                {
                    parent.Text = parent.Text + " - " + data.Description;
                }
            }

            // GetSelectedData and the selection and drag handlers read this ModelInfo; folder,
            // package and root nodes have no Tag.
            parent.Tag = data;
            parent.ToolTipText = data.Description;

            return parent;
        }

        /// <summary>
        /// Clears the filter, unchecks the Filter button and forces a fresh background load. If a
        /// load is already running, Populate returns and that load's completion re-enables the
        /// buttons.
        /// </summary>
        private void RefreshTreeView()
        {
            btnRefresh.Enabled = false;
            btnSelect.Enabled = false;
            btnImport.Enabled = false;
            btnSelect.Checked = false;
            _filterName = null;
            Populate(true, null);
        }

        /// <summary>
        /// Sets each item's visibility from the selected node's data just before the menu shows.
        /// With a folder, package or root selected, only New model remains.
        /// </summary>
        private void menu_Popup(object sender, EventArgs e)
        {
            ModelInfo selectedRepositoryData = GetSelectedData();

            _createModelMenuItem.Visible = true;

            _openModelMenuItem.Visible = ((selectedRepositoryData != null) && (selectedRepositoryData.CheckValidity()));
            _propertiesMenuItem.Visible = ((selectedRepositoryData != null) && (selectedRepositoryData.CheckValidity()));
            _showDocumentationMenuItem.Visible = (selectedRepositoryData != null) &&
                                                 (selectedRepositoryData.CheckValidity());
            _showDocumentationMenuItem.Enabled = (selectedRepositoryData != null) &&
                                                 !string.IsNullOrEmpty(selectedRepositoryData.DocUrl);
            _getLastVersionMenuItem.Visible = (selectedRepositoryData != null) &&
                                              (selectedRepositoryData.CheckValidity() != false);

            // Publish needs a local model and a configured remote URL; Remove local needs only a
            // local model.
            _publishMenuItem.Visible = (((selectedRepositoryData != null) &&
                                         (selectedRepositoryData.Location == RepositoryLocation.Local) &&
                                         (_remoteRepositoryUrl != null)));
            _removeLocalMenuItem.Visible = ((selectedRepositoryData != null) &&
                                            (selectedRepositoryData.Location == RepositoryLocation.Local));
        }

        /// <summary>
        /// Runs the command for the selected model, then scrolls the node selected before the
        /// command back into view.
        /// </summary>
        private void getLastVersionMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode currentNode = _treeCtrl.SelectedNode;

            ModelInfo asmRef = GetSelectedData();
            var cmd = new GetLastVersionCommand(_serviceProvider, asmRef, true);
            cmd.Execute();

            if (currentNode != null)
            {
                currentNode.EnsureVisible();
            }
        }

        /// <summary>
        /// Gets the repository service again from the provider rather than using _repository;
        /// nothing happens when it is missing.
        /// </summary>
        private void openModel_Click(object sender, EventArgs e)
        {
            ModelInfo asmRef = GetSelectedData();

            var dte = _serviceProvider.GetService<IRepositoryService>();
            if (dte != null)
            {
                dte.OpenModel(asmRef);
            }
        }

        /// <summary>
        /// Enables the item only when the selected model has a documentation URL, the same test
        /// menu_Popup applies.
        /// </summary>
        private void showDocumentationMenuItem_Popup(object sender, EventArgs e)
        {
            ModelInfo repositoryData = GetSelectedData();
            _showDocumentationMenuItem.Enabled = (repositoryData != null) && !string.IsNullOrEmpty(repositoryData.DocUrl);
        }

        private void showDocumentation_Click(object sender, EventArgs e)
        {
            ModelInfo repositoryData = GetSelectedData();

            var cmd = new ShowDocumentationCommand(_serviceProvider, repositoryData);
            cmd.Execute();
        }

        /// <summary>
        /// Shows the properties dialog modally for the selected model.
        /// </summary>
        private void properties_Click(object sender, EventArgs e)
        {
            ModelInfo repositoryData = GetSelectedData();
            var frm = new RepositoryPropertiesForm(repositoryData);

            frm.ShowDialog();
        }

        /// <summary>
        /// Gets the currently selected data in the tree. If
        /// no package is loaded, null is returned
        /// </summary>
        /// <returns></returns>
        public ModelInfo GetSelectedData()
        {
            if (_treeCtrl.SelectedNode == null)
            {
                return null;
            }
            // Only version nodes carry a ModelInfo Tag, so a selected folder, package or root also
            // gives null.
            return _treeCtrl.SelectedNode.Tag as ModelInfo;
        }

        private void publish_Click(object sender, EventArgs e)
        {
            TreeNode currentNode = _treeCtrl.SelectedNode;

            ModelInfo asmRef = GetSelectedData();
            var cmd = new PublishModelCommand(_serviceProvider, asmRef);
            cmd.Execute();

            if (currentNode != null)
            {
                currentNode.EnsureVisible();
            }
        }

        /// <summary>
        /// Only the repository call is made here; the tree itself is not touched.
        /// </summary>
        private void removeLocal_Click(object sender, EventArgs e)
        {
            ModelInfo asmRef = GetSelectedData();
            if (asmRef != null)
            {
                _repository.RemoveLocal(asmRef);
            }
        }

        private void createModel_Click(object sender, EventArgs e)
        {
            var dte = _serviceProvider.GetService<IRepositoryService>();

            var frm = new PromptDialog("New model", "Name of the model");
            if (frm.ShowDialog() == DialogResult.Cancel)
                return;
            if (string.IsNullOrEmpty(frm.Value))
            {
                MessageBox.Show(@"Invalid model name");
                return;
            }

            var solutionManager = _serviceProvider.GetService<ISolutionManagerService>();
            var newModel = dte.CreateModel(frm.Value, "1.0.0.0", Guid.Empty, true);
            solutionManager.OpenFile(newModel.ModelFileName);
        }

        /// <summary>
        /// A right-click selects the node under the pointer first, so menu_Popup and the menu
        /// commands, which read SelectedNode, act on the clicked node.
        /// </summary>
        private void treeCtrl_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                TreeNode customNode = _treeCtrl.GetNodeAt(e.X, e.Y);

                _treeCtrl.SelectedNode = customNode;
                customNode.EnsureVisible();
            }
        }

        private void treeCtrl_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if ((e.Node.Tag != null) && (e.Node.Parent != null))
            {
                var data = (ModelInfo) e.Node.Tag;
            }
        }

        /// <summary>
        /// Only nodes with a ModelInfo Tag and a parent start a drag. The data is wrapped in
        /// DDXRepositoryData and offered for copy only.
        /// </summary>
        private void treeCtrl_ItemDrag(object sender, ItemDragEventArgs e)
        {
            var node = e.Item as TreeNode;
            if (node != null && node.Tag != null && node.Parent != null)
            {
                var data = (ModelInfo) node.Tag;

                var repositoryData = new DDXRepositoryData(data);
                DoDragDrop(repositoryData, DragDropEffects.Copy);
            }
        }

        private void OnModelSelected(ModelInfo repositoryItem)
        {
            if (ModelSelected != null)
                ModelSelected(this, new ModelSelectedEventArgs(repositoryItem));
        }

        /// <summary>
        /// Raises ModelSelected only for nodes with a Tag and a parent, which excludes the root,
        /// folders and package name nodes.
        /// </summary>
        private void treeCtrl_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if ((e.Node.Tag != null) && (e.Node.Parent != null))
            {
                var data = (ModelInfo) e.Node.Tag;
                OnModelSelected(data);
            }
        }

        public event EventHandler<ModelSelectedEventArgs> ModelSelected;

        /// <summary>
        /// Space is never handled as a mnemonic, so it reaches the base handling; other characters
        /// go to ProcessMnemonic first.
        /// </summary>
        [UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
        protected override bool ProcessDialogChar(char charCode)
        {
            if ((charCode != ' ') && ProcessMnemonic(charCode))
            {
                return (true);
            }
            return (base.ProcessDialogChar(charCode));
        }

        /// <summary>
        /// Lets input method editors be enabled on this control.
        /// </summary>
        protected override bool CanEnableIme
        {
            get { return true; }
        }

        /// <summary>
        /// Loads the model from the URL entered in the dialog. A failure is logged when a logger
        /// service exists, reported in a message box and not rethrown.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            var dlg = new ImportPackageDialog();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                IRepositoryService repositoryService = _serviceProvider.GetService<IRepositoryService>();
                try
                {
                    repositoryService.LoadModelFromUrl(dlg.PackageUrl);
                }
                catch (Exception ex)
                {
                    var logger = _serviceProvider.GetService<ILogger>();
                    if (logger != null)
                    {
                        logger.LogEventException("Unable to retrieve model", ex);
                    }
                    MessageBox.Show("Unable to retrieve the model");
                }
            }
        }

        /// <summary>
        /// Disposing components also disposes the InternalDisposer added in the constructor, which
        /// runs CustomDispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a toolbar on top and the tree anchored on all sides between it and the
        /// status footer, all inside a panel that fills the control. Toolbar and label click
        /// handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(RepositoryTreeControl));
            _treeCtrl = new TreeView();
            imageList = new ImageList(components);
            _header = new ToolStrip();
            btnRefresh = new ToolStripButton();
            toolStripSeparator1 = new ToolStripSeparator();
            btnSelect = new ToolStripButton();
            toolStripSeparator2 = new ToolStripSeparator();
            btnImport = new ToolStripButton();
            mainPanel = new Panel();
            _footer = new StatusStrip();
            lbConnected = new ToolStripStatusLabel();
            _header.SuspendLayout();
            mainPanel.SuspendLayout();
            _footer.SuspendLayout();
            SuspendLayout();
            // 
            // _treeCtrl
            // 
            _treeCtrl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _treeCtrl.FullRowSelect = true;
            _treeCtrl.ImageIndex = 0;
            _treeCtrl.ImageList = imageList;
            _treeCtrl.Location = new Point(0, 23);
            _treeCtrl.Name = "_treeCtrl";
            _treeCtrl.SelectedImageIndex = 0;
            _treeCtrl.ShowNodeToolTips = true;
            _treeCtrl.ShowRootLines = false;
            _treeCtrl.Size = new Size(501, 104);
            _treeCtrl.TabIndex = 0;
            // 
            // imageList
            // 
            imageList.ImageStream = (ImageListStreamer) resources.GetObject("imageList.ImageStream");
            imageList.TransparentColor = Color.Magenta;
            imageList.Images.SetKeyName(0, "package_delete.gif");
            imageList.Images.SetKeyName(1, "folder.gif");
            imageList.Images.SetKeyName(2, "package.gif");
            // 
            // _header
            // 
            _header.Items.AddRange(new ToolStripItem[]
                                       {
                                           btnRefresh, toolStripSeparator1, btnSelect, toolStripSeparator2, btnImport
                                       });
            _header.LayoutStyle = ToolStripLayoutStyle.Flow;
            _header.Location = new Point(0, 0);
            _header.Name = "_header";
            _header.RenderMode = ToolStripRenderMode.Professional;
            _header.Size = new Size(501, 23);
            _header.TabIndex = 2;
            _header.Text = "toolStrip1";
            // 
            // btnRefresh
            // 
            btnRefresh.DisplayStyle = ToolStripItemDisplayStyle.Image;
            btnRefresh.Image = (Image) resources.GetObject("btnRefresh.Image");
            btnRefresh.ImageTransparentColor = Color.Magenta;
            btnRefresh.Name = "btnRefresh";
            btnRefresh.Size = new Size(23, 20);
            btnRefresh.Text = "Refresh";
            btnRefresh.Click += btnRefresh_Click;
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(6, 23);
            // 
            // btnSelect
            // 
            btnSelect.CheckOnClick = true;
            btnSelect.DisplayStyle = ToolStripItemDisplayStyle.Text;
            btnSelect.ImageTransparentColor = Color.Magenta;
            btnSelect.Name = "btnSelect";
            btnSelect.Size = new Size(35, 17);
            btnSelect.Text = "Filter";
            btnSelect.ToolTipText = "Filter";
            btnSelect.Click += btnSelect_Click;
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new Size(6, 23);
            // 
            // btnImport
            // 
            btnImport.DisplayStyle = ToolStripItemDisplayStyle.Text;
            btnImport.Image = (Image) resources.GetObject("btnImport.Image");
            btnImport.ImageTransparentColor = Color.Magenta;
            btnImport.Name = "btnImport";
            btnImport.Size = new Size(43, 17);
            btnImport.Text = "Import";
            btnImport.Click += btnImport_Click;
            // 
            // mainPanel
            // 
            mainPanel.Controls.Add(_footer);
            mainPanel.Controls.Add(_treeCtrl);
            mainPanel.Controls.Add(_header);
            mainPanel.Dock = DockStyle.Fill;
            mainPanel.Location = new Point(0, 0);
            mainPanel.Name = "mainPanel";
            mainPanel.Size = new Size(501, 150);
            mainPanel.TabIndex = 3;
            // 
            // _footer
            // 
            _footer.Items.AddRange(new ToolStripItem[] { lbConnected });
            _footer.Location = new Point(0, 128);
            _footer.Name = "_footer";
            _footer.Size = new Size(501, 22);
            _footer.TabIndex = 3;
            _footer.Text = "statusStrip1";
            // 
            // lbConnected
            // 
            lbConnected.LinkBehavior = LinkBehavior.HoverUnderline;
            lbConnected.Margin = new Padding(0, 2, 0, 2);
            lbConnected.Name = "lbConnected";
            lbConnected.Size = new Size(85, 18);
            lbConnected.Text = "[Not connected]";
            lbConnected.Click += lbConnected_Click;
            // 
            // RepositoryTreeControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(mainPanel);
            Name = "RepositoryTreeControl";
            Size = new Size(501, 150);
            _header.ResumeLayout(false);
            _header.PerformLayout();
            mainPanel.ResumeLayout(false);
            mainPanel.PerformLayout();
            _footer.ResumeLayout(false);
            _footer.PerformLayout();
            ResumeLayout(false);
        }

        // Runs the cleanup callback when the control's components are disposed
        private class InternalDisposer : Component
        {
            /// <summary>
            /// Invoked with this component as sender when it is disposed.
            /// </summary>
            private readonly EventHandler _callback;

            public InternalDisposer(EventHandler callback)
            {
                _callback = callback;
            }

            /// <summary>
            /// The callback runs after base disposal on every call, whatever the disposing flag.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                base.Dispose(disposing);
                _callback(this, new EventArgs());
            }
        }
    }
}
