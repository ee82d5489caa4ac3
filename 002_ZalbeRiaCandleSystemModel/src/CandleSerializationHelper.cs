//------------------------------------------------------------------------------
// The serialization behaviour of the Candle model (the concrete CandleSerializationBehaviorBase
// of Serializer.8.cs) and the helper that loads and saves a Candle model and its diagram with
// the serializers of this assembly, in the way of the dependencies model's serialization helper.
//------------------------------------------------------------------------------
namespace ZalbeRia.Candle.SystemModel
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Reflection;
	using System.IO;
	using System.Text;
	using System.Xml;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;

	/// <summary>
	/// The serialization behavior for Candle XML serialization.
	/// </summary>
	public sealed class CandleSerializationBehavior : CandleSerializationBehaviorBase
	{
		public static readonly CandleSerializationBehavior Instance = new CandleSerializationBehavior();

		private CandleSerializationBehavior()
		{
		}

		/// <summary>
		/// The concrete shapes and diagram derived from the generated *Base classes (ComponentModelDiagram,
		/// SoftwareComponentShape...) are domain classes of their own: each is read and written by
		/// the serializer registered for its base.
		/// </summary>
		protected override ReadOnlyCollection<DomainXmlSerializerDirectoryEntry> CustomSerializerTypes
		{
			get
			{
				List<DomainXmlSerializerDirectoryEntry> entries = new List<DomainXmlSerializerDirectoryEntry>();
				Type[] types;
				try
				{
					types = typeof(CandleDomainModel).Assembly.GetTypes();
				}
				catch (ReflectionTypeLoadException ex)
				{
					// Without the Visual Studio shell (the repository site) the package's types do not load; the others do.
					types = ex.Types;
				}
				foreach (Type type in types)
				{
					if (type == null)
						continue;
					FieldInfo own = type.GetField("DomainClassId", BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly);
					Type baseType = type.BaseType;
					Type serializerType = type.Assembly.GetType(type.FullName + "Serializer");
					if (!type.IsAbstract && own != null && serializerType != null && baseType != null && baseType.IsAbstract
						&& baseType.Name == type.Name + "Base" && baseType.GetField("DomainClassId", BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly) != null)
					{
						entries.Add(new DomainXmlSerializerDirectoryEntry((Guid)own.GetValue(null), serializerType));
					}
				}
				return entries.AsReadOnly();
			}
		}
	}

	/// <summary>
	/// Loads and saves Candle models (the root CandleModel) and their diagrams (ComponentModelDiagram).
	/// </summary>
	public sealed class CandleSerializationHelper
	{
		private static readonly CandleSerializationHelper instance = new CandleSerializationHelper();
		private DomainXmlSerializerDirectory directory;

		public static CandleSerializationHelper Instance
		{
			get { return instance; }
		}

		/// <summary>The serializers of the design surface and of the Candle model.</summary>
		public DomainXmlSerializerDirectory Directory
		{
			get
			{
				if (this.directory == null)
				{
					DomainXmlSerializerDirectory newDirectory = new DomainXmlSerializerDirectory();
					newDirectory.AddBehavior(CoreDesignSurfaceSerializationBehavior.Instance);
					newDirectory.AddBehavior(CandleSerializationBehavior.Instance);
					this.directory = newDirectory;
				}
				return this.directory;
			}
		}

		/// <summary>Reads the model of the file into the partition (a new empty model when the file is empty).</summary>
		public CandleModel LoadModel(SerializationResult serializationResult, Partition partition, string fileName)
		{
			CandleModel model = null;
			using (FileStream fs = File.OpenRead(fileName))
			using (Transaction transaction = partition.Store.TransactionManager.BeginTransaction("Load Model from " + fileName, true))
			{
				SerializationContext serializationContext = new SerializationContext(this.Directory, fs.Name, serializationResult);
				SetupMonikerResolver(serializationContext, partition.Store);
				DomainClassXmlSerializer serializer = this.Directory.GetSerializer(CandleModel.DomainClassId);
				if (fs.Length > 5)
				{
					try
					{
						using (XmlReader reader = XmlReader.Create(fs, new XmlReaderSettings()))
						{
							reader.MoveToContent();
							model = serializer.TryCreateInstance(serializationContext, reader, partition) as CandleModel;
							if (model != null && !serializationResult.Failed)
							{
								this.Directory.GetSerializer(model.GetDomainClass().Id).ReadRootElement(serializationContext, model, reader, null);
							}
						}
					}
					catch (XmlException ex)
					{
						SerializationUtilities.AddMessage(serializationContext, SerializationMessageKind.Error, ex);
					}
				}
				if (model == null && !serializationResult.Failed)
				{
					model = new CandleModel(partition);
				}
				if (transaction.IsActive)
				{
					transaction.Commit();
				}
			}
			return model;
		}

		/// <summary>Writes the model to the file (UTF-8); nothing is written when serialization fails.</summary>
		public void SaveModel(SerializationResult serializationResult, CandleModel modelRoot, string fileName)
		{
			DomainClassXmlSerializer serializer = this.Directory.GetSerializer(modelRoot.GetDomainClass().Id);
			Save(serializationResult, fileName, delegate(SerializationContext context, XmlWriter writer) { serializer.WriteRootElement(context, modelRoot, writer); });
		}

		/// <summary>
		/// Reads the model, then its diagram (a new diagram when the diagram file is missing or
		/// empty), in the store's default partition; the diagram's shapes are fixed up for the model
		/// and the diagram rules enabled.
		/// </summary>
		public CandleModel LoadModelAndDiagram(SerializationResult serializationResult, Store store, string modelFileName, string diagramFileName)
		{
			Partition partition = store.DefaultPartition;
			CandleModel modelRoot = LoadModel(serializationResult, partition, modelFileName);
			if (serializationResult.Failed)
			{
				return modelRoot;
			}
			ComponentModelDiagram diagram = null;
			using (Transaction transaction = store.TransactionManager.BeginTransaction("LoadDiagram", true))
			{
				if (File.Exists(diagramFileName))
				{
					using (FileStream fs = File.OpenRead(diagramFileName))
					{
						SerializationContext serializationContext = new SerializationContext(this.Directory, fs.Name, serializationResult);
						SetupMonikerResolver(serializationContext, store);
						if (fs.Length > 5)
						{
							try
							{
								using (XmlReader reader = XmlReader.Create(fs, new XmlReaderSettings()))
								{
									reader.MoveToContent();
									diagram = this.Directory.GetSerializer(ComponentModelDiagram.DomainClassId).TryCreateInstance(serializationContext, reader, partition) as ComponentModelDiagram;
									if (diagram != null)
									{
										this.Directory.GetSerializer(diagram.GetDomainClass().Id).ReadRootElement(serializationContext, diagram, reader, null);
									}
								}
							}
							catch (XmlException ex)
							{
								SerializationUtilities.AddMessage(serializationContext, SerializationMessageKind.Error, ex);
							}
						}
					}
				}
				if (serializationResult.Failed)
				{
					transaction.Rollback();
					return modelRoot;
				}
				if (diagram == null)
				{
					diagram = new ComponentModelDiagram(partition);
				}
				if (diagram.ModelElement != modelRoot)
				{
					diagram.ModelElement = modelRoot;
				}
				transaction.Commit();
			}
			diagram.PostDeserialization(true);
			CandleDomainModel.EnableDiagramRules(store);
			return modelRoot;
		}

		/// <summary>Writes the model and its diagram to their files.</summary>
		public void SaveModelAndDiagram(SerializationResult serializationResult, CandleModel modelRoot, string modelFileName, ComponentModelDiagram diagram, string diagramFileName)
		{
			SaveModel(serializationResult, modelRoot, modelFileName);
			if (serializationResult.Failed)
			{
				return;
			}
			DomainClassXmlSerializer serializer = this.Directory.GetSerializer(diagram.GetDomainClass().Id);
			Save(serializationResult, diagramFileName, delegate(SerializationContext context, XmlWriter writer) { serializer.WriteRootElement(context, diagram, writer); });
		}

		private void Save(SerializationResult serializationResult, string fileName, Action<SerializationContext, XmlWriter> write)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				SerializationContext serializationContext = new SerializationContext(this.Directory, fileName, serializationResult);
				XmlWriterSettings settings = new XmlWriterSettings();
				settings.Indent = true;
				settings.Encoding = new UTF8Encoding(false);
				using (XmlWriter writer = XmlWriter.Create(stream, settings))
				{
					write(serializationContext, writer);
				}
				if (!serializationResult.Failed)
				{
					File.WriteAllBytes(fileName, stream.ToArray());
				}
			}
		}

		private void SetupMonikerResolver(SerializationContext serializationContext, Store store)
		{
			Dictionary<Guid, IMonikerResolver> resolvers = new Dictionary<Guid, IMonikerResolver>
			{
				{ CoreDesignSurfaceDomainModel.DomainModelId, new CoreDesignSurfaceSerializationBehaviorMonikerResolver(store, this.Directory) },
				{ CandleDomainModel.DomainModelId, new CandleSerializationBehaviorMonikerResolver(store, this.Directory) },
			};
			foreach (KeyValuePair<Guid, IMonikerResolver> pair in resolvers)
			{
				IMonikerResolver resolver = store.FindMonikerResolver(pair.Key);
				if (resolver == null)
				{
					resolver = pair.Value;
					store.AddMonikerResolver(pair.Key, resolver);
				}
				SimpleMonikerResolver simple = resolver as SimpleMonikerResolver;
				if (simple != null)
				{
					simple.SerializationContext = serializationContext;
				}
			}
		}
	}
}
