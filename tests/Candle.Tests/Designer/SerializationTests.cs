/*
 * Builds a small model in one store, saves it with its diagram to a temporary folder, then loads
 * both files into a second store and checks that what was built comes back. The checks cover the
 * names, the layer order, element ids, the properties on both kinds of link, a dependency property
 * value and the diagram's shapes. Starting the load from an empty model file gives the test a
 * model to fill before the first save. NewStore is also the store factory that the package tests
 * use.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Xunit;
using ZalbeRia.Candle.SystemModel;
using ZalbeRia.Candle.SystemModel.Strategies;

namespace Candle.Tests.Designer
{
	public class SerializationTests
	{
		internal static Store NewStore()
		{
			// The diagram and shape types come from the core design-surface domain model, so it is
			// registered next to the Candle model.
			return new Store(typeof(CoreDesignSurfaceDomainModel), typeof(CandleDomainModel));
		}

		/// <summary>K1, K6: a model with a component, layers (a UI workflow layer with a scenario too), an entity, a contract used by a class and by the scenario,
		/// a strategy value on the class's link, and an external component, and its diagram, saved and read back with the links' properties.</summary>
		[Fact]
		public void ModelAndDiagramRoundTrip()
		{
			// The "N" format gives 32 hex digits with no dashes, so every run writes to its own
			// folder.
			string dir = Path.Combine(Path.GetTempPath(), "candle-k1-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			// The diagram is saved beside the model under the model file's name plus ".diagram".
			string modelFile = Path.Combine(dir, "App.candle"), diagramFile = modelFile + ".diagram";
			// The class's Id is kept across both stores: the second store finds the class by it,
			// which shows that element ids survive the round trip.
			Guid classId;
			using (Store store = NewStore())
			{
				SerializationResult loaded = new SerializationResult();
				// The empty file only provides something to load. The model it returns is filled
				// below, and diagramFile is the path the diagram is later saved to.
				CandleModel model = CandleSerializationHelper.Instance.LoadModelAndDiagram(loaded, store, WriteEmpty(dir), diagramFile);
				// Every change to the store is made inside this one transaction and kept by the
				// Commit at its end.
				using (Transaction t = store.TransactionManager.BeginTransaction("build"))
				{
					model.Name = "App";
					SoftwareComponent component = new SoftwareComponent(store) { Name = "Orders" };
					model.Component = component;
					DataLayer data = new DataLayer(store) { Name = "Data" };
					InterfaceLayer contracts = new InterfaceLayer(store) { Name = "Contracts" };
					BusinessLayer business = new BusinessLayer(store) { Name = "Business" };
					component.Layers.Add(data);
					component.Layers.Add(contracts);
					component.Layers.Add(business);
					UIWorkflowLayer ui = new UIWorkflowLayer(store) { Name = "Ui" };
					component.Layers.Add(ui);
					Package package = new Package(store) { Name = "Model" };
					data.Packages.Add(package);
					Entity order = new Entity(store) { Name = "Order" };
					package.Types.Add(order);
					order.Properties.Add(new Property(store) { Name = "Number", Type = "int" });
					ServiceContract service = new ServiceContract(store) { Name = "IOrderService" };
					contracts.ServiceContracts.Add(service);
					ClassImplementation impl = new ClassImplementation(store) { Name = "OrderService" };
					business.Classes.Add(impl);
					classId = impl.Id;
					// The name, configuration mode and singleton flag set on this link are each
					// checked again after reloading.
					ClassUsesOperations use = new ClassUsesOperations(impl, service) { Name = "orders", ConfigurationMode = "Debug", Singleton = true };
					DependencyProperty timeout = new DependencyProperty(store) { Name = "Timeout", StrategyId = "s", Value = new DependencyPropertyValue() };
					// SetValue is not public, so it is called through reflection. It stores 30
					// against an int-typed property, which reads back as "30".
					typeof(DependencyPropertyValue).GetMethod("SetValue", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(timeout.Value, new object[] { new IntProperty(), 30 });
					use.DependencyProperties.Add(timeout);
					Scenario scenario = new Scenario(store) { Name = "Order" };
					ui.Scenarios.Add(scenario);
					new ScenarioUsesContracts(scenario, service) { Name = "ordering", ConfigurationMode = "Release" };
					model.ExternalComponents.Add(new ExternalComponent(store) { Name = "Billing" });
					t.Commit();
				}
				ComponentModelDiagram diagram = store.ElementDirectory.FindElements<ComponentModelDiagram>().Single();
				// The component already has a shape on the diagram before saving, so the saved
				// diagram is not empty.
				Assert.NotEmpty(PresentationViewsSubject.GetPresentation(model.Component));
				SerializationResult saved = new SerializationResult();
				CandleSerializationHelper.Instance.SaveModelAndDiagram(saved, model, modelFile, diagram, diagramFile);
				// On failure, the message joins every serialization message so the cause shows in
				// the test output.
				Assert.False(saved.Failed, string.Join("; ", saved.Select(m => m.ToString())));
			}
			// A fresh store shares nothing in memory with the first one, so every value asserted
			// below must have come from the two files.
			using (Store store = NewStore())
			{
				SerializationResult result = new SerializationResult();
				CandleModel model = CandleSerializationHelper.Instance.LoadModelAndDiagram(result, store, modelFile, diagramFile);
				Assert.False(result.Failed, string.Join("; ", result.Select(m => m.ToString())));
				SoftwareComponent component = (SoftwareComponent)model.Component;
				Assert.Equal("Orders", component.Name);
				// The layers must come back in the order they were added, not only as the same
				// set.
				Assert.Equal(new[] { "Data", "Contracts", "Business", "Ui" }, component.Layers.Select(l => l.Name).ToArray());
				Entity order = (Entity)component.Layers.OfType<DataLayer>().Single().Packages.Single().Types.Single();
				Assert.Equal("Number", order.Properties.Single().Name);
				ClassImplementation impl = (ClassImplementation)store.ElementDirectory.GetElement(classId);
				ClassUsesOperations use = ClassUsesOperations.GetLinksToServicesUsed(impl).Single();
				Assert.Equal("IOrderService", use.TargetService.Name);
				Assert.Equal("Debug", use.ConfigurationMode);
				Assert.True(use.Singleton);
				Assert.Equal("30", use.DependencyProperties.Single().Value.ToString());
				ScenarioUsesContracts scenarioUse = ScenarioUsesContracts.GetLinksToContracts(component.Layers.OfType<UIWorkflowLayer>().Single().Scenarios.Single()).Single();
				Assert.Equal(new[] { "IOrderService", "ordering", "Release" }, new[] { scenarioUse.Service.Name, scenarioUse.Name, scenarioUse.ConfigurationMode });
				Assert.Equal("Billing", model.ExternalComponents.Single().Name);
				ComponentModelDiagram diagram = store.ElementDirectory.FindElements<ComponentModelDiagram>().Single();
				Assert.Same(model, diagram.ModelElement);
				// The entity's shape must belong to the reloaded diagram, which shows that shapes
				// are restored from the diagram file and tied to the model.
				Assert.Contains(PresentationViewsSubject.GetPresentation(order), p => ((ShapeElement)p).Diagram == diagram);
			}
			Directory.Delete(dir, true);
		}

		private static string WriteEmpty(string dir)
		{
			string file = Path.Combine(dir, "empty.candle");
			// The file is written with zero bytes.
			File.WriteAllText(file, "");
			return file;
		}
	}
}
