using System.IO;
using System.Linq;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Xunit;
using ZalbeRia.Candle.SystemModel;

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

		/// <summary>K2: deleting an action deletes the dependency properties it embeds.</summary>
		[Fact]
		public void DeletedActionTakesItsDependencyProperties()
		{
			using (Store store = SerializationTests.NewStore())
			{
				Action action;
				DependencyProperty mode;
				using (Transaction t = store.TransactionManager.BeginTransaction("add"))
				{
					action = new Action(new UIView(store) { Name = "List" }, new UIView(store) { Name = "Detail" });
					mode = new DependencyProperty(store) { Name = "Mode" };
					action.DependencyProperties.Add(mode);
					t.Commit();
				}
				using (Transaction t = store.TransactionManager.BeginTransaction("delete"))
				{
					action.Delete();
					t.Commit();
				}
				Assert.True(mode.IsDeleted);
			}
		}

		internal static CandleModel NewModelWithDiagram(Store store)
		{
			string file = Path.GetTempFileName();
			CandleModel model = CandleSerializationHelper.Instance.LoadModelAndDiagram(new SerializationResult(), store, file, file + ".diagram");
			File.Delete(file);
			return model;
		}

		private static ShapeElement ShapeOf(ModelElement element)
		{
			return PresentationViewsSubject.GetPresentation(element).OfType<ShapeElement>().First();
		}

		/// <summary>A new model with its diagram, whose component's data layer holds the named entities in one package.</summary>
		private static Entity[] EntitiesOnDiagram(Store store, params string[] names)
		{
			CandleModel model = NewModelWithDiagram(store);
			using (Transaction t = store.TransactionManager.BeginTransaction("add"))
			{
				SoftwareComponent component = new SoftwareComponent(store) { Name = "Orders" };
				model.Component = component;
				DataLayer data = new DataLayer(store) { Name = "Data" };
				component.Layers.Add(data);
				Package package = new Package(store) { Name = "Model" };
				data.Packages.Add(package);
				Entity[] entities = names.Select(n => new Entity(store) { Name = n }).ToArray();
				foreach (Entity entity in entities) package.Types.Add(entity);
				t.Commit();
				return entities;
			}
		}

		/// <summary>K2: a generalization drawn from Order to Base with the connect action makes one link and one connector, Base the super class of Order; drawing it again is refused.</summary>
		[Fact]
		public void GeneralizationConnectMakesBaseTheSuperClass()
		{
			using (Store store = SerializationTests.NewStore())
			{
				Entity[] e = EntitiesOnDiagram(store, "Order", "Base");
				Entity order = e[0], baseEntity = e[1];
				GeneralizationConnectAction action = new GeneralizationConnectAction(store.ElementDirectory.FindElements<ComponentModelDiagram>().Single());
				Assert.True(action.Connect(ShapeOf(order), ShapeOf(baseEntity)));
				Assert.False(action.Connect(ShapeOf(order), ShapeOf(baseEntity)));
				EntityHasSubClasses link = store.ElementDirectory.FindElements<EntityHasSubClasses>().Single();
				Assert.Equal(new[] { baseEntity, order }, new[] { link.SuperClass, link.SubClass });
				Assert.Same(baseEntity, order.SuperClass);
				Assert.Single(store.ElementDirectory.FindElements<GeneralizationLink>());
			}
		}

		/// <summary>K2: with a cycle drawn A to B, B to C, C to A, moving another link's super class into it ends; a move that makes an entity its own ancestor is refused.</summary>
		[Fact]
		public void SuperClassChangeIntoDrawnCycleEnds()
		{
			using (Store store = SerializationTests.NewStore())
			{
				Entity[] e = EntitiesOnDiagram(store, "A", "B", "C", "D", "E");
				GeneralizationConnectAction action = new GeneralizationConnectAction(store.ElementDirectory.FindElements<ComponentModelDiagram>().Single());
				foreach (int[] pair in new[] { new[] { 0, 1 }, new[] { 1, 2 }, new[] { 2, 0 }, new[] { 3, 4 } })
					Assert.True(action.Connect(ShapeOf(e[pair[0]]), ShapeOf(e[pair[1]])));
				EntityHasSubClasses link = EntityHasSubClasses.GetLinks(e[4], e[3]).Single();
				using (Transaction t = store.TransactionManager.BeginTransaction("move"))
				{
					link.SuperClass = e[0];
					t.Commit();
				}
				Assert.Same(e[0], link.SuperClass);
				using (Transaction t = store.TransactionManager.BeginTransaction("own ancestor"))
					Assert.Throws<System.InvalidOperationException>(() => EntityHasSubClasses.GetLinks(e[0], e[3]).Single().SuperClass = e[3]);
			}
		}

		/// <summary>K2: a class's use of a contract moved to another contract takes its connector along, as a layer's reference to a port does.</summary>
		[Fact]
		public void ClassUsesOperationsConnectorFollowsItsTarget()
		{
			using (Store store = SerializationTests.NewStore())
			{
				CandleModel model = NewModelWithDiagram(store);
				ServiceContract stock;
				ClassUsesOperations use;
				using (Transaction t = store.TransactionManager.BeginTransaction("add"))
				{
					SoftwareComponent component = new SoftwareComponent(store) { Name = "Orders" };
					model.Component = component;
					InterfaceLayer contracts = new InterfaceLayer(store) { Name = "Contracts" };
					BusinessLayer business = new BusinessLayer(store) { Name = "Business" };
					component.Layers.Add(contracts);
					component.Layers.Add(business);
					ServiceContract orders = new ServiceContract(store) { Name = "IOrderService" };
					stock = new ServiceContract(store) { Name = "IStockService" };
					contracts.ServiceContracts.Add(orders);
					contracts.ServiceContracts.Add(stock);
					ClassImplementation impl = new ClassImplementation(store) { Name = "OrderService" };
					business.Classes.Add(impl);
					use = new ClassUsesOperations(impl, orders);
					t.Commit();
				}
				using (Transaction t = store.TransactionManager.BeginTransaction("move"))
				{
					use.TargetService = stock;
					t.Commit();
				}
				Assert.Same(ShapeOf(stock), PresentationViewsSubject.GetPresentation(use).OfType<BinaryLinkShape>().Single().ToShape);
			}
		}
	}
}
