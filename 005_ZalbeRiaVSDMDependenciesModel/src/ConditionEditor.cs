/*
 * Provides a modal property-grid editor for an installer condition: when the edited object is an
 * InstallerShape, it opens a ConditionEditorDialog filled with that Installer's Condition and
 * returns the edited condition on OK.
 */
namespace ZalbeRia.VSDM.DependenciesModel
{
  using System;
  using System.ComponentModel;
  using System.Drawing.Design;
  using System.Windows.Forms;
  using System.Windows.Forms.Design;
  
  public class ConditionEditor : UITypeEditor
  {
    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
    {
      IWindowsFormsEditorService service =
        (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

      InstallerShape installerShape = context.Instance as InstallerShape;

      if (installerShape != null)
      {
        Installer installer = (Installer)installerShape.ModelElement;

        ConditionEditorDialog ced = new ConditionEditorDialog();
        ced.Condition = installer.Condition;

        if (service.ShowDialog(ced) == DialogResult.OK)
        {
          return ced.Condition;
        }
      }

      // Reached when the instance is not an InstallerShape or the dialog is not confirmed, so the
      // base editor's result is returned instead.
      return base.EditValue(context, provider, value);
    }

    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
      return UITypeEditorEditStyle.Modal;
    }
  }
}
