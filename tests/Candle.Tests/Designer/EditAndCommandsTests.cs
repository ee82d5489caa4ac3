using System.Collections.Generic;
using Microsoft.VisualStudio.Modeling;
using Xunit;
using ZalbeRia.Candle.SystemModel;
using ZalbeRia.Candle.SystemModel.Commands;

namespace Candle.Tests.Designer
{
	public class EditAndCommandsTests
	{
		/// <summary>K2: renaming a layer fires LayerNameChangeRule: the project name that followed the name follows it, a set one stays.</summary>
		[Fact]
		public void LayerRenameRuleFollowsProjectName()
		{
			using (Store store = SerializationTests.NewStore())
			{
				DataLayer layer;
				using (Transaction t = store.TransactionManager.BeginTransaction("add"))
				{
					SoftwareComponent component = new SoftwareComponent(store) { Name = "Orders" };
					layer = new DataLayer(store) { Name = "Data", VSProjectName = "Data", AssemblyName = "Orders.Data" };
					component.Layers.Add(layer);
					t.Commit();
				}
				using (Transaction t = store.TransactionManager.BeginTransaction("rename"))
				{
					layer.Name = "Model";
					t.Commit();
				}
				Assert.Equal("Model", layer.VSProjectName);
				Assert.Equal("Orders.Data", layer.AssemblyName);
			}
		}

		private sealed class Shell : IShellHelper
		{
			public readonly List<string> Urls = new List<string>();
			public void Navigate(string url) { Urls.Add(url); }
		}

		/// <summary>K4: the documentation command navigates to the model's documentation through the shell.</summary>
		[Fact]
		public void ShowDocumentationNavigatesToDocUrl()
		{
			Shell shell = new Shell();
			ServiceLocator.Instance.ShellHelper = shell;
			try
			{
				ShowDocumentationCommand command = new ShowDocumentationCommand(new ComponentModelMetadata { Name = "Billing", DocUrl = "http://localhost/doc/billing" });
				Assert.True(command.Enabled);
				command.Exec();
				Assert.Equal(new[] { "http://localhost/doc/billing" }, shell.Urls.ToArray());
				Assert.False(new ShowDocumentationCommand(new ComponentModelMetadata { Name = "NoDoc" }).Enabled);
			}
			finally
			{
				ServiceLocator.Instance.ShellHelper = null;
			}
		}
	}
}
