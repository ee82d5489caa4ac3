using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.OLE.Interop;
using VisualStudioHost;
using Xunit;
using ZalbeRia.Candle.SystemModel;
using ZalbeRia.Candle.SystemModel.Commands;
using ZalbeRia.Candle.SystemModel.Dependencies;

namespace Candle.Tests.Designer
{
	/// <summary>
	/// The designer's package sited in the Visual Studio stand-in (as the example host sites a package), its commands run
	/// by their ids with a shape of a small model selected. The dependencies form is WinForms: run under Xvfb
	/// (xvfb-run -a dotnet test).
	/// </summary>
	public class PackageTests : IDisposable
	{
		private const uint Enabled = (uint)OLECMDF.OLECMDF_ENABLED, Invisible = (uint)OLECMDF.OLECMDF_INVISIBLE;
		private readonly VsHost host = new VsHost { Quiet = true };
		private readonly CandlePackage package = new CandlePackage();
		private readonly Store store = SerializationTests.NewStore();
		private readonly BusinessLayer business;
		private readonly ExternalComponent billing;

		public PackageTests()
		{
			host.SitePackage(package);
			CandleModel model = EditAndCommandsTests.NewModelWithDiagram(store);
			using (Transaction t = store.TransactionManager.BeginTransaction("build"))
			{
				model.Name = "App";
				SoftwareComponent component = new SoftwareComponent(store) { Name = "Orders" };
				model.Component = component;
				InterfaceLayer contracts = new InterfaceLayer(store) { Name = "Contracts" };
				business = new BusinessLayer(store) { Name = "Business" };
				component.Layers.Add(contracts);
				component.Layers.Add(business);
				ServiceContract service = new ServiceContract(store) { Name = "IOrderService" };
				contracts.ServiceContracts.Add(service);
				ClassImplementation impl = new ClassImplementation(store) { Name = "OrderService" };
				business.Classes.Add(impl);
				new ClassUsesOperations(impl, service) { Name = "orders", ConfigurationMode = "Debug" };
				billing = new ExternalComponent(store) { Name = "Billing" };
				model.ExternalComponents.Add(billing);
				ExternalPublicPort port = new ExternalServiceContract(store) { Name = "IBilling" };
				billing.Ports.Add(port);
				new ClassUsesOperations(impl, port) { Name = "billing" };
				t.Commit();
			}
		}

		public void Dispose()
		{
			store.Dispose();
			ServiceLocator.Instance.ServiceProvider = null;
			ServiceLocator.Instance.ShellHelper = null;
		}

		private void Select(ModelElement element)
		{
			host.Selection.CurrentSelection = element == null ? new object[0] : new object[] { PresentationViewsSubject.GetPresentation(element).OfType<NodeShape>().First() };
		}

		private uint Status(int id)
		{
			return host.QueryStatus(package, CandlePackage.CommandSetGuid, (uint)id);
		}

		/// <summary>Package start, K4: the designer gets the shell (documentation opens in its browser) and its toolbox; show documentation is offered on an external component's shape only, disabled while it has no URL.</summary>
		[Fact]
		public void PackageJoinsShellToolboxAndDocumentationCommand()
		{
			Assert.Same(package, ServiceLocator.Instance.ServiceProvider);
			new ShowDocumentationCommand(new ComponentModelMetadata { Name = "Billing", DocUrl = "http://127.0.0.1/doc/billing" }).Exec();
			Assert.Contains("Browser: http://127.0.0.1/doc/billing", host.Entries);
			Assert.Contains(package.CreateToolboxItems(), i => i.Id == "ExternalSoftwareComponentToolboxItem");

			Select(null);
			Assert.Equal(Invisible, Status(CandlePackage.cmdidShowDocumentation) & Invisible);
			Select(billing);
			Assert.Equal(0u, Status(CandlePackage.cmdidShowDocumentation) & (Invisible | Enabled));
			host.Exec(package, CandlePackage.CommandSetGuid, CandlePackage.cmdidShowDocumentation);
			Assert.Single(host.Entries, e => e.StartsWith("Browser:"));
			Select(business);
			Assert.Equal(Invisible, Status(CandlePackage.cmdidShowDocumentation) & Invisible);
		}

		/// <summary>K3: show dependencies on a layer's shape opens the form with the tree of the layer's references: the contracts layer it uses and the external component whose port it uses.</summary>
		[Fact]
		public void ShowDependenciesCommandShowsReferenceTree()
		{
			Select(business);
			Assert.Equal(Enabled, Status(CandlePackage.cmdidShowDependencies) & (Invisible | Enabled));
			string[] shown = null;
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += delegate
			{
				ShowDependenciesForm form = Application.OpenForms.OfType<ShowDependenciesForm>().FirstOrDefault(f => f.Visible);
				if (form == null) return;
				shown = Lines(form.Tree.Nodes, "").ToArray();
				form.Close();
			};
			timer.Start();
			host.Exec(package, CandlePackage.CommandSetGuid, CandlePackage.cmdidShowDependencies);
			timer.Dispose();
			Assert.Equal(new[]
			{
				"App (CandleModel)",
				" Business (BusinessLayer)",
				"  Contracts (InterfaceLayer)",
				"  Billing (ExternalComponent)",
			}, shown);
		}

		private sealed class Names : IReferenceVisitor
		{
			public readonly System.Collections.Generic.List<string> Seen = new System.Collections.Generic.List<string>();
			public bool Accept(ReferenceItem item) { Seen.Add(((NamedElement)item.Element).Name); return true; }
			public void ExitElement(ReferenceItem item) { }
		}

		/// <summary>K3: a compilation walk of the layer lists only the references whose link has the compilation scope: the port its layer
		/// references for compilation, not the contracts layer nor the port its class uses at runtime (the links' default scope).</summary>
		[Fact]
		public void CompilationWalkFollowsLinkScopes()
		{
			using (Transaction t = store.TransactionManager.BeginTransaction("reference"))
			{
				new ExternalServiceReference(business, billing.Ports.Single()) { Scope = ReferenceScope.Compilation };
				t.Commit();
			}
			Names names = new Names();
			new ReferenceWalker(ReferenceScope.Compilation, new ConfigurationMode("*")).Traverse(names, business);
			Assert.Equal(new[] { "App", "Business", "Billing" }, names.Seen.ToArray());
		}

		private static System.Collections.Generic.IEnumerable<string> Lines(TreeNodeCollection nodes, string indent)
		{
			return nodes.Cast<TreeNode>().SelectMany(n => new[] { indent + n.Text }.Concat(Lines(n.Nodes, indent + " ")));
		}
	}
}
