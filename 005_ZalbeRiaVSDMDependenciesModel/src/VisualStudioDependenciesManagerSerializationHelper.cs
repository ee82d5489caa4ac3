using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using DslDiagrams = Microsoft.VisualStudio.Modeling.Diagrams;
using ZalbeRia.VSDM.DependenciesModel;

namespace ZalbeRia.VSDM.DependenciesModel
{
	/// <summary>
	/// This class defines all the XML serialization methods for a model.
	/// It includes serialization of the model, with or without a diagram,
	/// and also supports a convenience method for serializing a model
	/// directly to an XmlString Element.
	/// </summary>
	public abstract class VisualStudioDependenciesManagerSerializationHelperBase
	{
		#region Declarations/Constructor and Directory accessor

		private Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory;

		/// <summary>
		/// Protected constructor.
		/// </summary>
		protected VisualStudioDependenciesManagerSerializationHelperBase()
		{
		}

		/// <summary>
		/// Serialization behavior directory accessor.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		protected virtual Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory Directory
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Built on first access and reused for every later call on this helper instance.
				if (directory == null)
				{
					directory = new Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory();
					// Serialization behaviors go in here
					directory.AddBehavior(Microsoft.VisualStudio.Modeling.Diagrams.CoreDesignSurfaceSerializationBehavior.Instance);
					directory.AddBehavior(VisualStudioDependenciesManagerSerializationBehavior.Instance);
				}
				return directory;
			}
		}

		#endregion

		#region Load Model methods
		/// <summary>
		/// Load a model from a file.  This is the simplest signature, and will
		/// throw an exception in the event of a load error.
		/// </summary>
		/// <param name="store">Store</param>
		/// <param name="fileName">File containing serialized model.</param>
		/// <param name="schemaResolver">XML namespace resolver for external XML elements embedded in the model file.</param>
		/// <param name="validationController">Validation controller used to validate the model after deserialization.</param>
		/// <returns>The newly created <see cref="DependencyModel"/>.</returns>
		public virtual DependencyModel LoadModel(Microsoft.VisualStudio.Modeling.Store store, string fileName, Microsoft.VisualStudio.Modeling.ISchemaResolver schemaResolver, Microsoft.VisualStudio.Modeling.Validation.ValidationController validationController)
		{
			if (store == null)
			{
				throw new ArgumentNullException("store");
			}
			// Messages recorded in this fresh result are not handed back to the caller. The caller
			// only sees the returned model, which is null when loading failed.
			return LoadModel(new Microsoft.VisualStudio.Modeling.SerializationResult(), store.DefaultPartition, fileName, schemaResolver, validationController);
		}

		/// <summary>
		/// Load a model from a file.
		/// Serialization errors will be returned in serializationResult and a null
		/// domain model will be returned.
		/// </summary>
		/// <param name="serializationResult">Serialization result collector</param>
		/// <param name="store">Store</param>
		/// <param name="fileName">File containing serialized model.</param>
		/// <param name="schemaResolver">XML namespace resolver for external XML elements embedded in the model file.</param>
		/// <param name="validationController">Validation controller used to validate the model after deserialization.</param>
		/// <returns>The newly created <see cref="DependencyModel"/>.</returns>
		public virtual DependencyModel LoadModel(Microsoft.VisualStudio.Modeling.SerializationResult serializationResult, Microsoft.VisualStudio.Modeling.Store store, string fileName, Microsoft.VisualStudio.Modeling.ISchemaResolver schemaResolver, Microsoft.VisualStudio.Modeling.Validation.ValidationController validationController)
		{
			if (store == null)
			{
				throw new ArgumentNullException("store");
			}
			return LoadModel(serializationResult, store.DefaultPartition, fileName, schemaResolver, validationController);
		}

		/// <summary>
		/// Load a model from a file.
		/// Serialization errors will be returned in serializationResult and a null
		/// domain model will be returned.
		/// </summary>
		/// <param name="serializationResult">Serialization result collector</param>
		/// <param name="partition">Partition</param>
		/// <param name="fileName">File containing serialized model.</param>
		/// <param name="schemaResolver">XML namespace resolver for external XML elements embedded in the model file.</param>
		/// <param name="validationController">Validation controller used to validate the model after deserialization.</param>
		/// <returns>The newly created <see cref="DependencyModel"/>.</returns>
		public virtual DependencyModel LoadModel(Microsoft.VisualStudio.Modeling.SerializationResult serializationResult, Microsoft.VisualStudio.Modeling.Partition partition, string fileName, Microsoft.VisualStudio.Modeling.ISchemaResolver schemaResolver, Microsoft.VisualStudio.Modeling.Validation.ValidationController validationController)
		{
			if (serializationResult == null)
			{
				throw new ArgumentNullException("serializationResult");
			}
			if (partition == null)
			{
				throw new ArgumentNullException("partition");
			}
			if (string.IsNullOrEmpty(fileName))
			{
				throw new ArgumentNullException("fileName");
			}
			// The load needs an outer transaction to already be open on the store; this is checked
			// before any file is opened.
			if (!partition.Store.TransactionActive)
			{
				throw new InvalidOperationException(VisualStudioDependenciesManagerDomainModel.SingletonResourceManager.GetString("MissingTransaction"));
			}

			DependencyModel model = null;
			Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = this.Directory.GetSerializer(DependencyModel.DomainClassId);
			if (serializer != null)
			{
				// Unlike the diagram file, the model file must exist, or File.OpenRead throws. The
				// stream stays open through the transaction and the validation.
				using (FileStream fs = File.OpenRead(fileName))
				{
					// Nested inside the caller's transaction, which the TransactionActive check
					// above requires.
					using (Microsoft.VisualStudio.Modeling.Transaction deserializationTransaction = partition.Store.TransactionManager.BeginTransaction("Load Model from " + fileName, true))
					{
						Microsoft.VisualStudio.Modeling.SerializationContext serializationContext = new Microsoft.VisualStudio.Modeling.SerializationContext(this.Directory, fs.Name, serializationResult);
						// Must run before parsing so that moniker references in the file resolve
						// against this store and report into this context.
						this.SetupMonikerResolver(serializationContext, partition.Store);

						// Files of five bytes or fewer are not parsed at all. If no error was
						// recorded, a default model is created for them below.
						if (fs.Length > 5)
						{
							System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();
							try
							{
								using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(fs, settings))
								{
									// Skips the XML declaration, comments and whitespace so the
									// reader sits on the root element.
									reader.MoveToContent();
									// Returns null when the root element does not match, which
									// falls through to the default model below. ReadRootElement is
									// only reached when the instance was created and no error has
									// been recorded yet.
									model = serializer.TryCreateInstance(serializationContext, reader, partition) as DependencyModel;
									if (model != null)
									{
										if (!serializationResult.Failed)
										{
											// The reader must be positioned on the root DomainModel element
											Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer modelSerializer = this.Directory.GetSerializer(model.GetDomainClass().Id);
											modelSerializer.ReadRootElement(serializationContext, model, reader, schemaResolver);
										}
									}
								}
							}
							catch (System.Xml.XmlException 	ex)
							{
								Microsoft.VisualStudio.Modeling.SerializationUtilities.AddMessage(serializationContext, Microsoft.VisualStudio.Modeling.SerializationMessageKind.Error, ex);
							}
						}
						// Covers an unparsed short file and a root element that TryCreateInstance
						// did not accept. If the result has failed, null is returned instead of a
						// default model.
						if (model == null && (!serializationResult.Failed))
						{
							model = CreateModelHelper(partition);
						}
						// Nothing in this method rolls back, but the guard keeps the commit from
						// running on a transaction that is no longer active.
						if (deserializationTransaction.IsActive)
						{
							deserializationTransaction.Commit();
						}
					}
					// Validation runs only after the load transaction has committed, and only if
					// reading recorded no failure.
					if (!serializationResult.Failed && validationController != null)
					{
						// The observer copies validation messages into serializationResult while
						// Validate runs. Disposing it unregisters it from the controller, even if
						// Validate throws.
						using (SerializationValidationObserver observer = new SerializationValidationObserver(serializationResult, validationController))
						{
							validationController.Validate(partition, Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Load);
						}
					}
				}
			}
			
			return model;
		}
		#endregion

		#region Save Model Methods

		/// <summary>
		/// Saves an instance of a DependencyModel to a file.
		/// </summary>
		/// <param name="serializationResult">Serialization result collector</param>
		/// <param name="modelRoot">An instance of DependencyModel to serialize - must not be null.</param>
		/// <param name="fileName">XML file name of the file to save.</param>
		/// <exception cref="Exception">An exception is thrown if the file does not exist or cannot be overwritten.</exception>
		public virtual void SaveModel(Microsoft.VisualStudio.Modeling.SerializationResult serializationResult, DependencyModel modelRoot, string fileName)
		{
			SaveModel(serializationResult, modelRoot, fileName, System.Text.Encoding.UTF8, false);
		}

		/// <summary>
		/// Saves an instance of a DependencyModel to a file.
		/// </summary>
		/// <param name="serializationResult">Serialization result collector</param>
		/// <param name="modelRoot">An instance of DependencyModel to serialize - must not be null.</param>
		/// <param name="fileName">XML file name of the file to save.</param>
		/// <param name="writeOptionalPropertiesWithDefaultValue">If <see langword="true"/> then properties with default values will be written.</param>
		/// <exception cref="Exception">An exception is thrown if the file does not exist or cannot be overwritten.</exception>
		public virtual void SaveModel(Microsoft.VisualStudio.Modeling.SerializationResult serializationResult, DependencyModel modelRoot, string fileName, bool writeOptionalPropertiesWithDefaultValue)
		{
			// Delegates with UTF8 as the encoding.
			SaveModel(serializationResult, modelRoot, fileName, System.Text.Encoding.UTF8, writeOptionalPropertiesWithDefaultValue);
		}

		/// <summary>
		/// Saves an instance of a DependencyModel to a file.
		/// </summary>
		/// <param name="serializationResult">Serialization result collector</param>
		/// <param name="modelRoot">An instance of DependencyModel to serialize - must not be null.</param>
		/// <param name="fileName">XML file name of the file to save.</param>
		/// <param name="encoding">Encoding to use while writing to the file</param>
		/// <param name="writeOptionalPropertiesWithDefaultValue">If <see langword="true"/> then properties with default values will be written.</param>
		/// <exception cref="Exception">An exception is thrown if the file does not exist or cannot be overwritten.</exception>
		public virtual void SaveModel(Microsoft.VisualStudio.Modeling.SerializationResult serializationResult, DependencyModel modelRoot, string fileName, System.Text.Encoding encoding, bool writeOptionalPropertiesWithDefaultValue)
		{
			if (serializationResult == null)
			{
				throw new ArgumentNullException("serializationResult");
			}
			if (modelRoot == null)
			{
				throw new ArgumentNullException("modelRoot");
			}
			if (string.IsNullOrEmpty(fileName))
			{
				throw new ArgumentNullException("fileName");
			}
			// A result that has already failed makes this a no-op, so nothing is written.
			if (serializationResult.Failed)
			{
				return;
			}
			// The model is serialized into memory first. The file is only created or truncated
			// when that succeeded, so a failed serialization leaves an existing file unchanged.
			using (MemoryStream modelStream = InternalSaveModel(serializationResult, modelRoot, fileName, encoding, writeOptionalPropertiesWithDefaultValue))
			{
				if (!serializationResult.Failed && modelStream != null)
				{
					// FileMode.Create truncates an existing file. FileShare.None keeps other
					// openers out while it is written.
					using (FileStream fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None))
					{
						using (BinaryWriter binaryWriter = new BinaryWriter(fileStream, encoding))
						{
							// BinaryWriter.Write(byte[]) copies the bytes verbatim. The encoding
							// passed to BinaryWriter does not alter them; the bytes were already
							// encoded by the StreamWriter.
							binaryWriter.Write(modelStream.ToArray());
						}
					}
				}
			}
		}
		private MemoryStream InternalSaveModel(Microsoft.VisualStudio.Modeling.SerializationResult serializationResult, DependencyModel modelRoot, string fileName, System.Text.Encoding encoding, bool writeOptionalPropertiesWithDefaultValue)
		{
			// Always returns a stream. It stays empty when no serializer is registered for the
			// model's domain class.
			MemoryStream modelStream = new MemoryStream();
			Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = this.Directory.GetSerializer(modelRoot.GetDomainClass().Id);
			if (serializer != null)
			{
				Microsoft.VisualStudio.Modeling.SerializationContext serializationContext = new Microsoft.VisualStudio.Modeling.SerializationContext(this.Directory, fileName, serializationResult);
				serializationContext.WriteOptionalPropertiesWithDefaultValue = writeOptionalPropertiesWithDefaultValue;

				System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
				settings.Indent = true;
				settings.Encoding = encoding;

				// The encoding of this StreamWriter determines the bytes written. Disposing it
				// also closes modelStream, but ToArray and GetBuffer still work on the closed
				// stream.
				using (StreamWriter streamWriter = new StreamWriter(modelStream, encoding))
				{
					using (System.Xml.XmlWriter xmlWriter = System.Xml.XmlWriter.Create(streamWriter, settings))
					{
						serializer.WriteRootElement(serializationContext, modelRoot, xmlWriter);
					}
				}
			}
			return modelStream;
		}

		private MemoryStream InternalSaveDiagram(Microsoft.VisualStudio.Modeling.SerializationResult serializationResult, DependenciesModelDiagram diagram, string diagramFileName, System.Text.Encoding encoding, bool writeOptionalPropertiesWithDefaultValue)
		{
			MemoryStream diagramStream = new MemoryStream();
			Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = this.Directory.GetSerializer(diagram.GetDomainClass().Id);
			if (serializer != null)
			{
				Microsoft.VisualStudio.Modeling.SerializationContext serializationContext = new Microsoft.VisualStudio.Modeling.SerializationContext(this.Directory, diagramFileName, serializationResult);
				serializationContext.WriteOptionalPropertiesWithDefaultValue = writeOptionalPropertiesWithDefaultValue;
				System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
				settings.Indent = true;
				settings.Encoding = encoding;
				using (StreamWriter streamWriter = new StreamWriter(diagramStream, encoding))
				{
					using (System.Xml.XmlWriter xmlWriter = System.Xml.XmlWriter.Create(streamWriter, settings))
					{
						serializer.WriteRootElement(serializationContext, diagram, xmlWriter);
					}
				
				}
			}
			return diagramStream;
		}
		#endregion

		#region Extension Point
		/// <summary>
		/// Abstract model creation callback for extension.
		/// The serialization code does not know how to create an instance of
		/// <see cref="DependencyModel"/> without knowledge of the concrete type.
		/// This callback is not used by the diagram serialization process because if a model serialization
		/// fails the diagram serialization process fails as well.  So no additional model element needs
		/// to be created when the diagram is serialized.
		/// </summary>
		/// <param name="modelPartition">Partition for the new element.</param>
		/// <returns>A new instance of <see cref="DependencyModel"/>.</returns>
		protected internal virtual DependencyModel CreateModelHelper(Microsoft.VisualStudio.Modeling.Partition modelPartition)
		{
			// Called only when the file gave no model and no error was recorded. Override it to
			// create a different concrete root.
			return new DependencyModel(modelPartition);
		}
		#endregion

		#region Load Model & Diagram methods

		/// <summary>
		/// Load a model and a diagram from files.
		/// </summary>
		/// <param name="store">Store</param>
		/// <param name="modelFileName">File name of the file containing the serialized model.</param>
		/// <param name="diagramFileName">File name of the file containing the serialized view data</param>
		/// <param name="schemaResolver">XML namespace resolver for external XML elements embedded in the model file.</param>
		/// <param name="validationController">Validation controller used to validate the model after deserialization.</param>
		/// <returns>The loaded <see cref="DependencyModel"/>.</returns>
		/// <exception cref="Exception">An exception is thrown if a file does not exist or a serialization error occurs.</exception>
		public virtual DependencyModel LoadModelAndDiagram(Microsoft.VisualStudio.Modeling.Store store, string modelFileName, string diagramFileName, Microsoft.VisualStudio.Modeling.ISchemaResolver schemaResolver, Microsoft.VisualStudio.Modeling.Validation.ValidationController validationController)
		{
			// A null store is rejected by the overload called here.
			return LoadModelAndDiagram(new Microsoft.VisualStudio.Modeling.SerializationResult(), store, modelFileName, diagramFileName, schemaResolver, validationController);
		}

		/// <summary>
		/// Load a model and a diagram from a file.
		/// Serialization errors will be returned in serializationResult and a null
		/// diagram and domain model will be returned.
		/// </summary>
		/// <param name="serializationResult">Serialization result collector</param>
		/// <param name="store">Store</param>
		/// <param name="modelFileName">File name of the file containing the serialized model.</param>
		/// <param name="diagramFileName">File name of the file containing the serialized view data</param>
		/// <param name="schemaResolver">XML namespace resolver for external XML elements embedded in the model file.</param>
		/// <param name="validationController">Validation controller used to validate the model after deserialization.</param>
		/// <returns>The loaded <see cref="DependencyModel"/>.</returns>
		public virtual DependencyModel LoadModelAndDiagram(Microsoft.VisualStudio.Modeling.SerializationResult serializationResult, Microsoft.VisualStudio.Modeling.Store store, string modelFileName, string diagramFileName, Microsoft.VisualStudio.Modeling.ISchemaResolver schemaResolver, Microsoft.VisualStudio.Modeling.Validation.ValidationController validationController)
		{
			if (store == null)
			{
				throw new ArgumentNullException("store");
			}
			return LoadModelAndDiagram(serializationResult, store.DefaultPartition, modelFileName, store.DefaultPartition, diagramFileName, schemaResolver, validationController);
		}

		/// <summary>
		/// Load a model and a diagram from a file.
		/// Serialization errors will be returned in serializationResult and a null
		/// diagram and domain model will be returned.
		/// </summary>
		/// <param name="serializationResult">Serialization result collector</param>
		/// <param name="modelPartition">Model partition.  Model store info will be serailzed to this partition.</param>
		/// <param name="modelFileName">File name of the file containing the serialized model.</param>
		/// <param name="diagramPartition">View partition.  Diagram store info will be serailzed to this partition.</param>
		/// <param name="diagramFileName">File name of the file containing the serialized view data</param>
		/// <param name="schemaResolver">XML namespace resolver for external XML elements embedded in the model file.</param>
		/// <param name="validationController">Validation controller used to validate the model after deserialization.</param>
		/// <returns>The loaded <see cref="DependencyModel"/>.</returns>
		public virtual DependencyModel LoadModelAndDiagram(Microsoft.VisualStudio.Modeling.SerializationResult serializationResult, Microsoft.VisualStudio.Modeling.Partition modelPartition, string modelFileName, Microsoft.VisualStudio.Modeling.Partition diagramPartition, string diagramFileName, Microsoft.VisualStudio.Modeling.ISchemaResolver schemaResolver, Microsoft.VisualStudio.Modeling.Validation.ValidationController validationController)
		{
			if (serializationResult == null)
			{
				throw new ArgumentNullException("serializationResult");
			}
			if (modelPartition == null)
			{
				throw new ArgumentNullException("modelPartition");
			}
			if (diagramPartition == null)
			{
				throw new ArgumentNullException("diagramPartition");
			}
			if (string.IsNullOrEmpty(diagramFileName))
			{
				throw new ArgumentNullException("diagramFileName");
			}
			// Only the diagram store is checked here; LoadModel checks the model partition's store
			// itself.
			if (!diagramPartition.Store.TransactionActive)
			{
				throw new InvalidOperationException(VisualStudioDependenciesManagerDomainModel.SingletonResourceManager.GetString("MissingTransaction"));
			}

			// Load the model first
			DependencyModel modelRoot = LoadModel(serializationResult, modelPartition, modelFileName, schemaResolver, validationController);
			// Returns whatever LoadModel produced, possibly null or partially read, without
			// touching the diagram. This also covers an empty or missing modelFileName, which
			// LoadModel rejects.
			if (serializationResult.Failed)
			{
				return modelRoot;
			}

			DependenciesModelDiagram diagram = null;
			Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = this.Directory.GetSerializer(DependenciesModelDiagram.DomainClassId);
			if (serializer != null)
			{
				// A missing diagram file is not an error. A default diagram is created instead,
				// and the Load validation is skipped for it.
				if (!System.IO.File.Exists(diagramFileName))
				{
					// Diagram file does not exist, so create a default one
					diagram = CreateDiagramHelper(diagramPartition, modelRoot);
				}
				else
				{
					using (FileStream fs = File.OpenRead(diagramFileName))
					{
						Microsoft.VisualStudio.Modeling.SerializationContext serializationContext = new Microsoft.VisualStudio.Modeling.SerializationContext(this.Directory, fs.Name, serializationResult);
						this.SetupMonikerResolver(serializationContext, diagramPartition.Store);

						using (Microsoft.VisualStudio.Modeling.Transaction t = diagramPartition.Store.TransactionManager.BeginTransaction("LoadDiagram", true))
						{
							if (fs.Length > 5)
							{
								System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();
								try
								{
									using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(fs, settings))
									{
										reader.MoveToContent();
										diagram = serializer.TryCreateInstance(serializationContext, reader, diagramPartition) as DependenciesModelDiagram;
										if (diagram != null)
										{
											// The reader must be positioned on the root DslDiagram:DependenciesModelDiagram element
											Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer diagramSerializer = this.Directory.GetSerializer(diagram.GetDomainClass().Id);
											diagramSerializer.ReadRootElement(serializationContext, diagram, reader, schemaResolver);
										}
									}
								}
								catch (System.Xml.XmlException e)
								{
									Microsoft.VisualStudio.Modeling.SerializationUtilities.AddMessage(serializationContext, Microsoft.VisualStudio.Modeling.SerializationMessageKind.Error, e);
								}
								if (serializationResult.Failed)
								{
									diagram = null;
									// Discards everything the failed read created in the diagram
									// partition. With Failed set, no default diagram is created
									// below, and IsActive is false, so no commit follows.
									t.Rollback();
								}
							}
							// Reached for a short file or an unrecognised root element. After a
							// rollback, Failed is set and no default is created.
							if (diagram == null && !serializationResult.Failed)
							{
								// Diagram file does not exist or contains invalid data, so create a default one
								diagram = CreateDiagramHelper(diagramPartition, modelRoot);
							}
							// The transaction may already have been rolled back above. Committing
							// is only valid while it is still active.
							if (t.IsActive)
							{
								t.Commit();
							}
						}

						// Validation runs only on the diagram partition and only after the diagram
						// transaction has committed.
						if (!serializationResult.Failed && validationController != null)
						{
							using (SerializationValidationObserver observer = new SerializationValidationObserver(serializationResult, validationController))
							{
								validationController.Validate(diagramPartition, Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Load);
							}
						}

					}
				}
				if (diagram != null)
				{
					if (!serializationResult.Failed)
					{
						// Associate the model with the diagram, this is necessary for the diagram
						// fixup code to work.
						diagram.ModelElement = modelRoot;
						// Attach Diagram to model
						diagram.PostDeserialization(true);

						// Runs only after a successful attach, because orphan detection depends on
						// diagram.ModelElement.
						CheckForOrphanedShapes(diagram, serializationResult);
					}
					else
					{
						// Reached only if Failed became true after diagram was assigned. In this
						// method that can only happen during the validation step at the end of the
						// file branch. The diagram is then finished without being attached to
						// modelRoot.
						diagram.PostDeserialization(false);
					}
				}
			}
			
			return modelRoot;
		}

		/// <summary>
		/// Diagram creation callback for extension.
		/// The serialization code does not know how to create an instance of
		/// <see cref="Microsoft.VisualStudio.Modeling.Diagrams.Diagram"/> without knowledge of the concrete type.
		/// This callback assumes that the diagram will be associated with a valid model element.
		/// </summary>
		/// <param name="diagramPartition">Partition For the diagram.</param>
		/// <param name="modelRoot">Model element that will be assigned to the diagram.</param>
		/// <returns>A new instance of <see cref="Microsoft.VisualStudio.Modeling.Diagrams.Diagram"/>.</returns>
		protected internal virtual DependenciesModelDiagram CreateDiagramHelper(Microsoft.VisualStudio.Modeling.Partition diagramPartition, Microsoft.VisualStudio.Modeling.ModelElement modelRoot)
		{
			// modelRoot is not used here; the caller assigns diagram.ModelElement after this
			// returns.
			return new DependenciesModelDiagram(diagramPartition);
		}
		#endregion

		#region Save Model & Diagram methods
		/// <summary>
		/// Saves an instance of DependencyModel and an instance of DependenciesModelDiagram to a files.
		/// </summary>
		/// <param name="serializationResult">Serialization result collector</param>
		/// <param name="modelRoot">An instance of DependencyModel to serialize - must not be null.</param>
		/// <param name="modelFileName">XML file name of the file to save the model.</param>
		/// <param name="diagram">An instance of DependenciesModelDiagram to serialize - must not be null.</param>
		/// <param name="diagramFileName">XML file name of the file to save the diagram.</param>
		public virtual void SaveModelAndDiagram(Microsoft.VisualStudio.Modeling.SerializationResult serializationResult, DependencyModel modelRoot, string modelFileName, DependenciesModelDiagram diagram, string diagramFileName)
		{
			SaveModelAndDiagram(serializationResult, modelRoot, modelFileName, diagram, diagramFileName, System.Text.Encoding.UTF8, false);
		}

		/// <summary>
		/// Saves an instance of DependencyModel and an instance of DependenciesModelDiagram to a files.
		/// </summary>
		/// <param name="serializationResult">Serialization result collector</param>
		/// <param name="modelRoot">An instance of DependencyModel to serialize - must not be null.</param>
		/// <param name="modelFileName">XML file name of the file to save the model.</param>
		/// <param name="diagram">An instance of DependenciesModelDiagram to serialize - must not be null.</param>
		/// <param name="diagramFileName">XML file name of the file to save the diagram.</param>
		/// <param name="writeOptionalPropertiesWithDefaultValue">If <see langword="true"/> then properties with default values will be written.</param>
		public virtual void SaveModelAndDiagram(Microsoft.VisualStudio.Modeling.SerializationResult serializationResult, DependencyModel modelRoot, string modelFileName, DependenciesModelDiagram diagram, string diagramFileName, bool writeOptionalPropertiesWithDefaultValue)
		{
			// Delegates with UTF8 as the encoding.
			SaveModelAndDiagram(serializationResult, modelRoot, modelFileName, diagram, diagramFileName, System.Text.Encoding.UTF8, writeOptionalPropertiesWithDefaultValue);
		}

		/// <summary>
		/// Saves an instance of DependencyModel and an instance of DependenciesModelDiagram to a files.
		/// </summary>
		/// <param name="serializationResult">Serialization result collector</param>
		/// <param name="modelRoot">An instance of DependencyModel to serialize - must not be null.</param>
		/// <param name="modelFileName">XML file name of the file to save the model.</param>
		/// <param name="diagram">An instance of DependenciesModelDiagram to serialize - must not be null.</param>
		/// <param name="diagramFileName">XML file name of the file to save the diagram.</param>
		/// <param name="encoding">Encoding to use while writing to the file</param>
		/// <param name="writeOptionalPropertiesWithDefaultValue">If <see langword="true"/> then properties with default values will be written.</param>
		public virtual void SaveModelAndDiagram(Microsoft.VisualStudio.Modeling.SerializationResult serializationResult, DependencyModel modelRoot, string modelFileName, DependenciesModelDiagram diagram, string diagramFileName, System.Text.Encoding encoding, bool writeOptionalPropertiesWithDefaultValue)
		{
			if (serializationResult == null)
			{
				throw new ArgumentNullException("serializationResult");
			}
			if (string.IsNullOrEmpty(modelFileName))
			{
				throw new ArgumentNullException("modelFileName");
			}
			if (diagram == null)
			{
				throw new ArgumentNullException("diagram");
			}
			if (string.IsNullOrEmpty(diagramFileName))
			{
				throw new ArgumentNullException("diagramFileName");
			}
			// A result that has already failed makes this a no-op, so neither file is written.
			if (serializationResult.Failed)
			{
				return;
			}
			// Both the model and the diagram are serialized in memory before either file is
			// touched. A failure in either leaves both files as they were.
			using (MemoryStream modelStream = InternalSaveModel(serializationResult, modelRoot, modelFileName, encoding, writeOptionalPropertiesWithDefaultValue))
			{
				if (serializationResult.Failed)
				{
					return;
				}
				using (MemoryStream diagramStream = InternalSaveDiagram(serializationResult, diagram, diagramFileName, encoding, writeOptionalPropertiesWithDefaultValue))
				{
					if (!serializationResult.Failed)
					{
						if (modelStream != null)
						{
							// The model file is written before the diagram file. If this write
							// throws, the diagram file is not written.
							using (FileStream fileStream = new FileStream(modelFileName, FileMode.Create, FileAccess.Write, FileShare.None))
							{
								using (BinaryWriter binaryWriter = new BinaryWriter(fileStream, encoding))
								{
									binaryWriter.Write(modelStream.ToArray());
								}
							}
						}
						if (diagramStream != null)
						{
							using (FileStream fileStream = new FileStream(diagramFileName, FileMode.Create, FileAccess.Write, FileShare.None))
							{
								using (BinaryWriter binaryWriter = new BinaryWriter(fileStream, encoding))
								{
									binaryWriter.Write(diagramStream.ToArray());
								}
							}
						}
					}
				}
			}
		}
		#endregion

		#region Save Diagram methods
		/// <summary>
		/// Saves an instance of DependenciesModelDiagram to a file.
		/// </summary>
		/// <param name="serializationResult">Serialization result collector</param>
		/// <param name="diagram">An instance of DependenciesModelDiagram to serialize - must not be null.</param>
		/// <param name="diagramFileName">XML file name of the file to save the diagram.</param>
		/// <exception cref="Exception">An exception is thrown if the file does not exist or cannot be overwritten.</exception>
		public virtual void SaveDiagram(Microsoft.VisualStudio.Modeling.SerializationResult serializationResult, DependenciesModelDiagram diagram, string diagramFileName)
		{
			SaveDiagram(serializationResult, diagram, diagramFileName, System.Text.Encoding.UTF8, false);
		}

		/// <summary>
		/// Saves an instance of DependenciesModelDiagram to a file.
		/// </summary>
		/// <param name="serializationResult">Serialization result collector</param>
		/// <param name="diagram">An instance of DependenciesModelDiagram to serialize - must not be null.</param>
		/// <param name="diagramFileName">XML file name of the file to save the diagram.</param>
		/// <param name="writeOptionalPropertiesWithDefaultValue">If <see langword="true"/> then properties with default values will be written.</param>
		/// <exception cref="Exception">An exception is thrown if the file does not exist or cannot be overwritten.</exception>
		public virtual void SaveDiagram(Microsoft.VisualStudio.Modeling.SerializationResult serializationResult, DependenciesModelDiagram diagram, string diagramFileName, bool writeOptionalPropertiesWithDefaultValue)
		{
			// Delegates with UTF8 as the encoding.
			SaveDiagram(serializationResult, diagram, diagramFileName, System.Text.Encoding.UTF8, writeOptionalPropertiesWithDefaultValue);
		}

		/// <summary>
		/// Saves an instance of DependenciesModelDiagram to a file.
		/// </summary>
		/// <param name="serializationResult">Serialization result collector</param>
		/// <param name="diagram">An instance of DependenciesModelDiagram to serialize - must not be null.</param>
		/// <param name="diagramFileName">XML file name of the file to save the diagram.</param>
		/// <param name="encoding">Encoding to use while writing to the file</param>
		/// <param name="writeOptionalPropertiesWithDefaultValue">If <see langword="true"/> then properties with default values will be written.</param>
		/// <exception cref="Exception">An exception is thrown if the file does not exist or cannot be overwritten.</exception>
		public virtual void SaveDiagram(Microsoft.VisualStudio.Modeling.SerializationResult serializationResult, DependenciesModelDiagram diagram, string diagramFileName, System.Text.Encoding encoding, bool writeOptionalPropertiesWithDefaultValue)
		{
			if (serializationResult == null)
			{
				throw new ArgumentNullException("serializationResult");
			}
			if (diagram == null)
			{
				throw new ArgumentNullException("diagram");
			}
			if (string.IsNullOrEmpty(diagramFileName))
			{
				throw new ArgumentNullException("diagramFileName");
			}
			// A result that has already failed makes this a no-op, so nothing is written.
			if (serializationResult.Failed)
			{
				return;
			}
			using (MemoryStream diagramStream = InternalSaveDiagram(serializationResult, diagram, diagramFileName, encoding, writeOptionalPropertiesWithDefaultValue))
			{
				if (!serializationResult.Failed && diagramStream != null)
				{
					using (FileStream fileStream = new FileStream(diagramFileName, FileMode.Create, FileAccess.Write, FileShare.None))
					{
						using (BinaryWriter binaryWriter = new BinaryWriter(fileStream, encoding))
						{
							binaryWriter.Write(diagramStream.ToArray());
						}
					}
				}
			}
		}
		#endregion

		#region Set Serialization String Methods
		/// <summary>
		/// Utility method to create an XML string representation of an instance of DependencyModel
		/// </summary>
		/// <param name="modelRoot">An instance of DependencyModel to serialize - must not be null.</param>
		/// <returns>XML representation of the DependencyModel as a string.</returns>
		/// <exception cref="Exception">An exception is thrown if a serialization error occurs.</exception>
		public virtual string GetSerializedModelString(DependencyModel modelRoot, System.Text.Encoding encoding)
		{
			// A null root yields an empty string instead of an exception.
			string serializedModel=string.Empty;
			if (modelRoot == null)
			{
				return serializedModel;
			}

			Microsoft.VisualStudio.Modeling.SerializationResult serializationResult = new Microsoft.VisualStudio.Modeling.SerializationResult();
			// An empty file name is passed because nothing is written to disk. Failures leave the
			// result as an empty string.
			using (MemoryStream modelStream = InternalSaveModel(serializationResult, modelRoot, string.Empty, encoding, false))
			{
				if (!serializationResult.Failed && modelStream != null)
				{
					// GetBuffer returns the whole backing array, not just the written bytes. For
					// instance, 300 bytes in a 512-byte buffer leave 212 zero bytes, which decode
					// to '\0' characters and are trimmed below.
					char[] serializedModelArray = encoding.GetChars(modelStream.GetBuffer());
					serializedModel = new string(serializedModelArray);
					
					// there may be some garbage in the beginning of the model stream
					// move to the first occurrence of '<' symbol
					int index = serializedModel.IndexOf('<');
					if (index > 0)
					{
						serializedModel = serializedModel.Substring(index);
					}

					// Removes the '\0' characters that came from the unused tail of the buffer.
					serializedModel = serializedModel.TrimEnd(new char[] {'\0'});
				}
			}

			return serializedModel;
		}
		#endregion

		#region Private Helper Methods

		/// <summary>
		/// Provides a set of default monikers for resolving objects in models.  The set of monikers that is returned should include all
		/// monikers necessary to serialize both the model and diagram.  Passing an instance of this to the Store constructor ensures that the
		/// correct monikers will be instantiated for the model/diagram.
		/// </summary>
		/// <param name="store">Store containing the monikers - used for SimpleMonikerResolvers.</param>
		/// <returns>A collection of GUID/IMonikerResolver pairs.</returns>
		protected internal virtual IDictionary<Guid, Microsoft.VisualStudio.Modeling.IMonikerResolver> GetMonikerResolvers(Microsoft.VisualStudio.Modeling.Store store) 
		{
			if (store == null) 
			{
				throw new ArgumentNullException("store");
			}
			// New resolver instances are built on every call, even when SetupMonikerResolver ends
			// up keeping ones the store already has.
			return new Dictionary<Guid, Microsoft.VisualStudio.Modeling.IMonikerResolver>
				{
					{ Microsoft.VisualStudio.Modeling.Diagrams.CoreDesignSurfaceDomainModel.DomainModelId, new Microsoft.VisualStudio.Modeling.Diagrams.CoreDesignSurfaceSerializationBehaviorMonikerResolver(store, this.Directory) },
					{ VisualStudioDependenciesManagerDomainModel.DomainModelId, new VisualStudioDependenciesManagerSerializationBehaviorMonikerResolver(store, this.Directory) },
				};
		}

		/// <summary>
		/// Setup the SerializationContext parameter inside all Monikers of the Store that have one.
		/// </summary>
		protected virtual void SetupMonikerResolver(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.Store store)
		{
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (store == null)
			{
				throw new ArgumentNullException("store");
			}

			IDictionary<Guid, Microsoft.VisualStudio.Modeling.IMonikerResolver> mrs = this.GetMonikerResolvers(store);

			foreach (KeyValuePair<Guid, Microsoft.VisualStudio.Modeling.IMonikerResolver> kv in mrs)
			{
				// A resolver already registered in the store is kept. The one built by
				// GetMonikerResolvers is only registered when the store has none for that domain
				// model id.
				Microsoft.VisualStudio.Modeling.IMonikerResolver mr = store.FindMonikerResolver(kv.Key);
				if (mr == null)
				{
					mr = kv.Value;
					store.AddMonikerResolver(kv.Key, mr);
				}

				// Only SimpleMonikerResolver instances receive the context. This is refreshed on
				// every load, so each load points them at its own result collector.
				if (mr is Microsoft.VisualStudio.Modeling.SimpleMonikerResolver)
				{
					Microsoft.VisualStudio.Modeling.SimpleMonikerResolver smr = (Microsoft.VisualStudio.Modeling.SimpleMonikerResolver)mr;
					smr.SerializationContext = serializationContext;
				}
			}
		}

		/// <summary>
		/// Helper method to check for orphaned shapes.
		/// </summary>
		protected virtual void CheckForOrphanedShapes(Microsoft.VisualStudio.Modeling.Diagrams.Diagram diagram, Microsoft.VisualStudio.Modeling.SerializationResult serializationResult)
		{
			// Shapes are collected into a list first, so that OnOrphaned runs after the
			// IterateShapes walk has finished rather than during it.
			List<Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement> orphanedShapes = new List<Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement>();
			
			// Iterate over all shapes to find the orphan ones
			diagram.IterateShapes(new OrphanedShapeIterator(orphanedShapes, diagram));

			// Give every orphan shape a chance to resolve the problem
			foreach (Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement orphanedShape in orphanedShapes)
			{
				// Stops at the first failure. Later orphans then get no OnOrphaned call.
				if (serializationResult.Failed)
				{
					// Serialization failed so the orphaned shapes don't have a chance to fix the problem and we can break here.
					break;
				}
				orphanedShape.OnOrphaned(serializationResult);
			}
		}

		#endregion

		#region Inner Classes

		private sealed class SerializationValidationObserver : Microsoft.VisualStudio.Modeling.Validation.ValidationMessageObserver, IDisposable
		{
			private Microsoft.VisualStudio.Modeling.SerializationResult serializationResult;
			private Microsoft.VisualStudio.Modeling.Validation.ValidationController validationController;
			internal SerializationValidationObserver(Microsoft.VisualStudio.Modeling.SerializationResult serializationResult, Microsoft.VisualStudio.Modeling.Validation.ValidationController validationController)
			{
				this.serializationResult = serializationResult;
				this.validationController = validationController;
				// Registration happens in the constructor, so every instance must be disposed to
				// be removed from the controller.
				validationController.AddObserver(this);
			}
			/// <summary>
			/// The finalizer passes false, so it never calls into the controller, only clears the
			/// result reference.
			/// </summary>
			~SerializationValidationObserver()
			{
				Dispose(false);
			}
			protected override void OnValidationMessageAdded(Microsoft.VisualStudio.Modeling.Validation.ValidationMessage addedMessage)
			{
				// Messages arriving after Dispose has cleared serializationResult are not
				// recorded.
				if (addedMessage != null && serializationResult != null)
				{
					Microsoft.VisualStudio.Modeling.SerializationUtilities.AddValidationMessage(serializationResult, addedMessage);
				}
				base.OnValidationMessageAdded(addedMessage);
			}
			public void Dispose()
			{
				this.Dispose(true);
				GC.SuppressFinalize(this);
			}
			/// <summary>
			/// Unregistering only happens on an explicit Dispose. Clearing validationController
			/// makes repeated Dispose calls do nothing.
			/// </summary>
			private void Dispose(bool disposing)
			{
				if (disposing && validationController != null)
				{
					validationController.RemoveObserver(this);
					validationController = null;
				}
				serializationResult = null;
			}
		}

		private class OrphanedShapeIterator : DslDiagrams.IShapeIterator
		{
			List<DslDiagrams.ShapeElement> orphanedShapes;
			DslDiagrams.Diagram diagram;

			internal OrphanedShapeIterator(List<DslDiagrams.ShapeElement> orphanedShapes, DslDiagrams.Diagram diagram)
			{
				this.orphanedShapes = orphanedShapes;
				this.diagram = diagram;
			}
			public void OnShape(DslDiagrams.ShapeElement shape)
			{
				// Collects every shape that diagram.IsOrphaned reports. The shapes are only
				// gathered here; nothing is changed while iterating.
				if (diagram.IsOrphaned(shape))
				{
					orphanedShapes.Add(shape);
				}
			}
		}

		#endregion
	}


	/// <summary>
	/// Serialization Helper class for VisualStudioDependenciesManager domain model.
	/// </summary>
	public sealed class VisualStudioDependenciesManagerSerializationHelper : VisualStudioDependenciesManagerSerializationHelperBase
	{
		private static VisualStudioDependenciesManagerSerializationHelper instance;

		private VisualStudioDependenciesManagerSerializationHelper()
		{
		}

		/// <summary>
		/// Gets singleton instance of VisualStudioDependenciesManagerSerializationHelper.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public static VisualStudioDependenciesManagerSerializationHelper Instance
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Created on first access. The private constructor makes Instance the only way to
				// obtain the helper.
				if (instance == null)
				{
					instance = new VisualStudioDependenciesManagerSerializationHelper();
				}

				return instance;
			}
		}

	}
}
