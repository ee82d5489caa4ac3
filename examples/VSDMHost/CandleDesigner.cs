// Plays Visual Studio's part for the Candle designer (002), as Program does for the dependencies manager: sites its package
// in the host stand-in, saves a small model with its diagram and loads it back (K1), then runs the package's commands by
// their ids on the shapes of the loaded model: show dependencies (K3) and show documentation (K4); a compilation walk (K3)
// and a generalization drawn with the connect action (K2) follow.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Modeling.Diagrams;
using VisualStudioHost;
using ZalbeRia.Candle.SystemModel;
using ZalbeRia.Candle.SystemModel.Commands;
using ZalbeRia.Candle.SystemModel.Dependencies;
using ZalbeRia.Candle.SystemModel.Repository;

namespace VSDMHost
{
    public static class CandleDesigner
    {
        public static void Run(VsHost host, string root)
        {
            var package = new CandlePackage();
            host.SitePackage(package);
            Console.WriteLine("Candle package sited: {0} toolbox items", package.CreateToolboxItems().Count);

            // K1: App (component Orders: layers Contracts and Business, a class of Business using a contract of Contracts
            // and a port of the external component Billing) saved with its diagram, then read back in a new store.
            var folder = Path.Combine(root, "Candle");
            Directory.CreateDirectory(folder);
            string modelFile = Path.Combine(folder, "App.candle"), diagramFile = modelFile + ".diagram";
            File.WriteAllText(modelFile, string.Empty);
            using (var store = NewStore())
            {
                var model = CandleSerializationHelper.Instance.LoadModelAndDiagram(new SerializationResult(), store, modelFile, diagramFile);
                using (var t = store.TransactionManager.BeginTransaction("build"))
                {
                    model.Name = "App";
                    var component = new SoftwareComponent(store) { Name = "Orders" };
                    model.Component = component;
                    var contracts = new InterfaceLayer(store) { Name = "Contracts" };
                    var business = new BusinessLayer(store) { Name = "Business" };
                    component.Layers.Add(contracts);
                    component.Layers.Add(business);
                    var service = new ServiceContract(store) { Name = "IOrderService" };
                    contracts.ServiceContracts.Add(service);
                    var impl = new ClassImplementation(store) { Name = "OrderService" };
                    business.Classes.Add(impl);
                    new ClassUsesOperations(impl, service) { Name = "orders", ConfigurationMode = "Debug" };
                    var billing = new ExternalComponent(store) { Name = "Billing" };
                    model.ExternalComponents.Add(billing);
                    var port = new ExternalServiceContract(store) { Name = "IBilling" };
                    billing.Ports.Add(port);
                    new ClassUsesOperations(impl, port) { Name = "billing" };
                    t.Commit();
                }
                var saved = new SerializationResult();
                CandleSerializationHelper.Instance.SaveModelAndDiagram(saved, model, modelFile, store.ElementDirectory.FindElements<ComponentModelDiagram>().Single(), diagramFile);
                Console.WriteLine("K1 Candle save: {0} ({1} bytes), {2} ({3} bytes){4}", Path.GetFileName(modelFile), new FileInfo(modelFile).Length,
                    Path.GetFileName(diagramFile), new FileInfo(diagramFile).Length, saved.Failed ? ", failed" : string.Empty);
            }

            using (var store = NewStore())
            {
                var loaded = new SerializationResult();
                var model = CandleSerializationHelper.Instance.LoadModelAndDiagram(loaded, store, modelFile, diagramFile);
                var component = (SoftwareComponent)model.Component;
                Console.WriteLine("K1 Candle load: {0}{1}, component {2}, layers {3}, external components {4}, {5} shapes on the diagram", model.Name,
                    loaded.Failed ? " (failed)" : string.Empty, component.Name, string.Join(", ", component.Layers.Select(l => l.Name).ToArray()),
                    string.Join(", ", model.ExternalComponents.Select(c => c.Name).ToArray()), store.ElementDirectory.FindElements<NodeShape>().Count);

                // K3: show dependencies on the Business layer's shape; the user reads the tree in the form and closes it.
                User.Choices["ShowDependenciesForm"] = f =>
                {
                    var form = f as ShowDependenciesForm;
                    if (form != null) Console.WriteLine("K3 dependencies of Business:" + Environment.NewLine + Program.Dump(form.Tree.Nodes, "  ").TrimEnd());
                };
                Select(host, component.Layers.First(l => l.Name == "Business"));
                Exec(host, package, CandlePackage.cmdidShowDependencies);
                // A compilation walk follows only the links of that scope (both links here keep the default, Runtime).
                var walked = new Names();
                new ReferenceWalker(ReferenceScope.Compilation, new ConfigurationMode("*")).Traverse(walked, component.Layers.First(l => l.Name == "Business"));
                Console.WriteLine("K3 compilation walk of Business: " + string.Join(", ", walked.Seen.ToArray()));

                // K4: show documentation on the external component's shape (its metadata there has no URL), then the
                // command on metadata with a URL, as the repository gives it: the shell's browser opens the URL.
                Select(host, model.ExternalComponents.First());
                Exec(host, package, CandlePackage.cmdidShowDocumentation);
                var command = new ShowDocumentationCommand(new ComponentModelMetadata { Name = "Billing", DocUrl = "http://127.0.0.1/doc/billing" });
                Console.WriteLine("K4 show documentation, Billing metadata with a URL: {0}", command.Enabled ? "enabled" : "disabled");
                if (command.Enabled) command.Exec();
                Console.WriteLine("K4 browser received: " + string.Join(", ", host.Entries.Where(e => e.StartsWith("Browser: ")).Select(e => e.Substring("Browser: ".Length)).ToArray()));

                // K2: in a new data layer, the user draws a generalization from Order to Base with the connect action.
                Entity order, baseEntity;
                using (var t = store.TransactionManager.BeginTransaction("entities"))
                {
                    var data = new DataLayer(store) { Name = "Data" };
                    component.Layers.Add(data);
                    var types = new Package(store) { Name = "Model" };
                    data.Packages.Add(types);
                    types.Types.Add(order = new Entity(store) { Name = "Order" });
                    types.Types.Add(baseEntity = new Entity(store) { Name = "Base" });
                    t.Commit();
                }
                new GeneralizationConnectAction(store.ElementDirectory.FindElements<ComponentModelDiagram>().Single())
                    .Connect(PresentationViewsSubject.GetPresentation(order).OfType<NodeShape>().First(), PresentationViewsSubject.GetPresentation(baseEntity).OfType<NodeShape>().First());
                var links = store.ElementDirectory.FindElements<EntityHasSubClasses>();
                Console.WriteLine("K2 generalization Order -> Base: {0} link, {1} connector, super class {2}, sub class {3}", links.Count, store.ElementDirectory.FindElements<GeneralizationLink>().Count, order.SuperClass.Name, links[0].SubClass.Name);
            }
        }

        /// <summary>Names the elements a reference walk meets.</summary>
        sealed class Names : IReferenceVisitor
        {
            public readonly List<string> Seen = new List<string>();
            public bool Accept(ReferenceItem item) { Seen.Add(((NamedElement)item.Element).Name); return true; }
            public void ExitElement(ReferenceItem item) { }
        }

        static Store NewStore()
        {
            return new Store(typeof(CoreDesignSurfaceDomainModel), typeof(CandleDomainModel));
        }

        /// <summary>Selects the element's shape in the designer.</summary>
        static void Select(VsHost host, ModelElement element)
        {
            host.Selection.CurrentSelection = new object[] { PresentationViewsSubject.GetPresentation(element).OfType<NodeShape>().First() };
            Console.WriteLine("Candle designer: {0} ({1}) selected", ((NamedElement)element).Name, element.GetType().Name);
        }

        /// <summary>Runs a command of the Candle package by its id (status first, as a menu shows it).</summary>
        static void Exec(VsHost host, CandlePackage package, int id)
        {
            var status = host.QueryStatus(package, CandlePackage.CommandSetGuid, (uint)id);
            Console.WriteLine("Candle command 0x{0:x}: {1}", id, (status & (uint)OLECMDF.OLECMDF_INVISIBLE) != 0 ? "invisible" : (status & (uint)OLECMDF.OLECMDF_ENABLED) == 0 ? "disabled" : "run");
            if ((status & (uint)OLECMDF.OLECMDF_ENABLED) != 0) host.Exec(package, CandlePackage.CommandSetGuid, (uint)id);
            Program.Pump(() => true);
        }
    }
}
