namespace ZalbeRia.VSDM.DependenciesModel
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using Microsoft.VisualStudio.Modeling;
    using Microsoft.VisualStudio.Modeling.Diagrams;
    using ZalbeRia.VSDM.Repository;
    using ZalbeRia.VSDM.VisualStudio;

    /// <summary>
    /// Base of the editors that drop down a list of values under the property grid.
    /// </summary>
    public abstract class DropDownListTypeEditor : UITypeEditor
    {
        /// <summary>
        /// The values offered for the element being edited.
        /// </summary>
        protected abstract IEnumerable<string> GetValues(ModelElement element, IServiceProvider provider);

        /// <summary>
        /// Drops down the values; the clicked one is returned, the incoming value otherwise.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService service = provider == null ? null : provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            if (service == null || context == null)
            {
                return value;
            }
            ModelElement element = context.Instance as ModelElement;
            PresentationElement shape = element as PresentationElement;
            if (shape != null)
            {
                element = shape.ModelElement;
            }
            ListBox list = new ListBox { BorderStyle = BorderStyle.None };
            foreach (string item in GetValues(element, provider))
            {
                list.Items.Add(item);
            }
            list.SelectedItem = value;
            list.Click += delegate { service.CloseDropDown(); };
            service.DropDownControl(list);
            return list.SelectedItem ?? value;
        }

        /// <summary>
        /// The values are shown in a drop-down list.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }
    }

    /// <summary>
    /// Edits the configuration name of a reference: "*" (every configuration), the current
    /// configuration of the solution, or one of them negated with "!".
    /// </summary>
    public class ConfigurationNameEditor : DropDownListTypeEditor
    {
        /// <summary>
        /// "*", Debug, Release, the solution's configuration and their negations.
        /// </summary>
        protected override IEnumerable<string> GetValues(ModelElement element, IServiceProvider provider)
        {
            List<string> names = new List<string> { "Debug", "Release" };
            ISolutionManagerService solution = element != null ? element.Store.GetService<ISolutionManagerService>() : null;
            if (solution != null && !string.IsNullOrEmpty(solution.ConfigurationName) && !names.Contains(solution.ConfigurationName))
            {
                names.Add(solution.ConfigurationName);
            }
            yield return "*";
            foreach (string name in names)
            {
                yield return name;
            }
            foreach (string name in names)
            {
                yield return "!" + name;
            }
        }
    }

    /// <summary>
    /// Edits the version of an external component: the versions of its model in the repository.
    /// </summary>
    public class VersionTypeEditor : DropDownListTypeEditor
    {
        /// <summary>
        /// The versions of the component's model known by the repository.
        /// </summary>
        protected override IEnumerable<string> GetValues(ModelElement element, IServiceProvider provider)
        {
            ExternalComponent component = element as ExternalComponent;
            IRepositoryService repository = component != null ? component.Store.GetService<IRepositoryService>() : null;
            List<string> versions = new List<string>();
            if (repository != null)
            {
                foreach (ModelInfo info in repository.ReadMetadatas(component.ModelMoniker))
                {
                    if (!versions.Contains(info.Version))
                    {
                        versions.Add(info.Version);
                    }
                }
            }
            return versions;
        }
    }

    /// <summary>
    /// Edits the template of a project: a Visual Studio template file (.vstemplate or .zip).
    /// </summary>
    public class VSTemplateTypeEditor : FileNameEditor
    {
        /// <summary>
        /// Filters the file dialog on template files.
        /// </summary>
        protected override void InitializeDialog(OpenFileDialog openFileDialog)
        {
            base.InitializeDialog(openFileDialog);
            openFileDialog.Filter = "Visual Studio templates (*.vstemplate;*.zip)|*.vstemplate;*.zip|All files (*.*)|*.*";
        }
    }

    /// <summary>
    /// Marks the constructors that create an element as a child of another (from a merge or the toolbox).
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor, AllowMultiple = false, Inherited = false)]
    public sealed class ChildElementCreationAttribute : Attribute
    {
    }
}
