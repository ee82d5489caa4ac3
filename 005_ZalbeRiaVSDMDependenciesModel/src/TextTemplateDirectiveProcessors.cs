using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.TextTemplating;

namespace ZalbeRia.VSDM.DependenciesModel
{
    /// <summary>
    /// A directive processor for a modeling element directive
    /// </summary>
    public class DependenciesModelDirectiveProcessorBase : RequiresProvidesDirectiveProcessor
    {
        #region Fields and constants
        /// <summary>
        /// The hosted processor name
        /// </summary>
        public const string DependenciesModelDirectiveProcessorName = "DependenciesModelDirectiveProcessor";
        private const string requiresFileParameter = "FileName";
        private const string requiresValidationParameter = "Validation";
        private const string providesModelParameter = "DependencyModel";
        private const string defaultProvidesModelParameter = "DependencyModel";
        private const string supportedDirectiveName = "DependenciesModel";
        private bool oneTimeCodeGenerated;
        #endregion

        /// <summary>
        /// The friendly name of the custom processor.
        /// </summary>
        protected override string FriendlyName
        {
            get { return DependenciesModelDirectiveProcessorName; }
        }

        /// <summary>
        /// Checks whether the named directive is supported by this processor.
        /// </summary>
        /// <param name="directiveName">The directive name</param>
        /// <returns>Is this a supported directive</returns>
        public override bool IsDirectiveSupported(string directiveName)
        {
            return string.Equals(directiveName, supportedDirectiveName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Allows a processor to associate a language-specific CodeDom provider with the processor.
        /// </summary>
        /// <param name="languageProvider">The language provider</param>
        /// <param name="templateContents">The contents of the template being transformed</param>
        /// <param name="errors">Any errors that occurred</param>
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.OperatingsSystem.File")]
        public override void StartProcessingRun(CodeDomProvider languageProvider, string templateContents, CompilerErrorCollection errors)
        {
            // Reset at the start of every run because the processor instance may be reused across
            // runs; without this, the path helper would be missing from every run after the first.
            oneTimeCodeGenerated = false;
            base.StartProcessingRun(languageProvider, templateContents, errors);
        }

        /// <summary>
        /// Called by the engine for each supported directive in the source
        /// template being processed. The processor should identify the names and
        /// requirements of the arguments that it requires for a given directive.
        /// </summary>
        /// <param name="directiveName">A supported directive name</param>
        /// <param name="requiresDictionary">A list of names of arguments required
        /// for the named directive; the processor should add entries to the
        /// dictionary to specify which arguments are required
        /// </param>
        protected override void InitializeRequiresDictionary(string directiveName, IDictionary<string, string> requiresDictionary)
        {
            if (string.Equals(directiveName, supportedDirectiveName, StringComparison.OrdinalIgnoreCase))
            {
                // A null value marks the file name as mandatory; the engine reports an error when
                // the directive omits it.
                requiresDictionary[requiresFileParameter] = null;
                // An empty default makes validation optional; an empty value later means no
                // ValidateStore call is emitted.
                requiresDictionary[requiresValidationParameter] = "";
            }
        }

        /// <summary>
        /// Called by the engine so the processor may identify the names
        /// of the arguments that will be provided by the code generated 
        /// to handle a given directive.
        /// </summary>
        /// <param name="directiveName">A supported directive name</param>
        /// <param name="providesDictionary">A list of names of arguments that
        /// will be provided by the code generated to handle the named directive; it
        /// should add entries to the dictionary to specify which arguments are required,
        /// providing a default value which will be used if the template does not
        /// explicitly set the value.
        /// </param>
        protected override void InitializeProvidesDictionary(string directiveName, IDictionary<string, string> providesDictionary)
        {
            if (string.Equals(directiveName, supportedDirectiveName, StringComparison.OrdinalIgnoreCase))
            {
                // The template may rename the provided property; the default keeps it named
                // DependencyModel.
                providesDictionary[providesModelParameter] = defaultProvidesModelParameter;
            }
        }

        /// <summary>
        /// Called before GeneratePostInitializationCode. The processor should identify and 
        /// then generate code to run at the beginning of the transformation (or page). This code
        /// can initialize variables and perform other set-up.
        /// to handle a given directive.
        /// </summary>
        /// <param name="directiveName">A supported directive name</param>
        /// <param name="codeBuffer">The accumulated text blob where any generated code should be inserted</param>
        /// <param name="languageProvider">A CodeDomProvider in case its useful for the generation -
        /// as in code = languageProvider.GenerateCodeFromXXXX()</param>
        /// <param name="requiresArguments">A dictionary of key, value pairs for the requested attributes</param>
        /// <param name="providesArguments">A dictionary of key, value pairs for the provided attributes</param>
        protected override void GenerateTransformCode(
            string directiveName, 
                StringBuilder codeBuffer, 
                CodeDomProvider languageProvider, 
                IDictionary<string, string> requiresArguments, 
                IDictionary<string, string> providesArguments)
        {

            if (string.Equals(directiveName, supportedDirectiveName, StringComparison.OrdinalIgnoreCase) && languageProvider != null)
            {

                CodeMemberField codeField = new CodeMemberField();

                // Backing field name is the lower-cased provided name plus "Value", so the default
                // "DependencyModel" becomes "dependencymodelValue". The post-initialization code
                // assigns to this same derived name, so both places must build it the same way.
                codeField.Name = providesArguments[providesModelParameter].ToLower(CultureInfo.InvariantCulture)+"Value";
                codeField.Type = new CodeTypeReference(typeof(DependencyModel));
                codeField.Attributes = MemberAttributes.Private;

                CodeMemberProperty codeProperty = new CodeMemberProperty();

                codeProperty.Name = providesArguments[providesModelParameter];
                codeProperty.Type = new CodeTypeReference(typeof(DependencyModel));
                codeProperty.Attributes = MemberAttributes.Private;
                codeProperty.HasSet = false;
                codeProperty.HasGet = true;

                CodeMethodReturnStatement returnStatement =
                    new CodeMethodReturnStatement(
                        new CodeFieldReferenceExpression(
                            new CodeThisReferenceExpression(),
                            codeField.Name)
                             );

                codeProperty.GetStatements.Add(returnStatement);

                CodeMemberMethod convertPathMethod = null;
                CodeVariableDeclarationStatement variableDeclaration;
                CodeMethodReturnStatement methodReturnStatement;
                // The helper method is emitted at most once per processing run, so a template with
                // several DependenciesModel directives gets a single definition; a second copy
                // would be a duplicate member in the generated class. It is also skipped when the
                // template has no file on disk, since the relative path conversion needs a real
                // template path.
                if (!oneTimeCodeGenerated && File.Exists(this.Host.TemplateFile))
                {
                    convertPathMethod = new CodeMemberMethod();

                    convertPathMethod.Name = "ConvertDependencyModelRelativePathToTemplateRelativePath";
                    convertPathMethod.ReturnType = new CodeTypeReference(typeof(string));
                    convertPathMethod.Parameters.Add(
                        new CodeParameterDeclarationExpression(
                            typeof(string), "path"));
                    convertPathMethod.Attributes = MemberAttributes.Public;

                    variableDeclaration = new CodeVariableDeclarationStatement(
                        typeof(string), "modelPath", new CodePrimitiveExpression(requiresArguments[requiresFileParameter]));
                    convertPathMethod.Statements.Add(variableDeclaration);

                    variableDeclaration = new CodeVariableDeclarationStatement(
                       typeof(string), "templatePath", new CodePrimitiveExpression(this.Host.TemplateFile));
                    convertPathMethod.Statements.Add(variableDeclaration);

                    methodReturnStatement = new CodeMethodReturnStatement(
                       new CodeMethodInvokeExpression(
                           new CodeMethodReferenceExpression(
                                    new CodeTypeReferenceExpression("Microsoft.VisualStudio.TextTemplating.VSHost.ModelingTextTransformation"), "ConvertModelRelativePathToTemplateRelativePath"),
                                                new CodeVariableReferenceExpression("modelPath"),
                                                new CodeVariableReferenceExpression("templatePath"),
                                                new CodeVariableReferenceExpression("path")));

                    convertPathMethod.Statements.Add(methodReturnStatement);
                }

                CodeGeneratorOptions options = new CodeGeneratorOptions();
                options.BlankLinesBetweenMembers = true;
                options.IndentString = "    ";
                options.VerbatimOrder = true;
                options.BracingStyle = "C";

                using (StringWriter writerInstance = new StringWriter(codeBuffer, CultureInfo.InvariantCulture))
                {
                    // dump code
                    languageProvider.GenerateCodeFromMember(codeField, writerInstance, options);
                    languageProvider.GenerateCodeFromMember(codeProperty, writerInstance, options);
                    if (convertPathMethod != null)
                    {
                        languageProvider.GenerateCodeFromMember(convertPathMethod, writerInstance, options);
                    }
                }

                // Set after the first directive whatever the file check gave, so later directives
                // in the same run never emit the helper, even if the first one skipped it.
                this.oneTimeCodeGenerated = true;

            }
        }

        /// <summary>
        /// Called by the engine to allow the processor to identify and then
        /// generate code to run at the beginning of the transformation (or page). This code
        /// can initialize variables and perform other set-up.
        /// </summary>
        /// <param name="directiveName">A supported directive name</param>
        /// <param name="codeBuffer">The accumulated text blob where any generated code should be inserted</param>
        /// <param name="languageProvider">A CodeDomProvider in case its useful for the generation -
        /// as in code = languageProvider.GenerateCodeFromXXXX()</param>
        /// <param name="requiresArguments">A dictionary of key, value pairs for the requested attributes</param>
        /// <param name="providesArguments">A dictionary of key, value pairs for the provided attributes</param>
        protected override void GeneratePreInitializationCode(
            string directiveName,
                StringBuilder codeBuffer, 
                CodeDomProvider languageProvider,
                IDictionary<string, string> requiresArguments, 
                IDictionary<string, string> providesArguments)
        {
            if (
                string.Equals(directiveName, supportedDirectiveName, StringComparison.OrdinalIgnoreCase) &&
                languageProvider != null)
            {

                // Both domain models are registered before the store is used; the design surface
                // model comes first because the dependencies model builds on its diagram types.
                string[] domainModelTypes = 
                    {
                        "Microsoft.VisualStudio.Modeling.Diagrams.CoreDesignSurfaceDomainModel",
                        "ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel"
                    };

                CodeGeneratorOptions options = new CodeGeneratorOptions();
                options.BlankLinesBetweenMembers = true;
                options.IndentString = "    ";
                options.VerbatimOrder = true;
                options.BracingStyle = "C";

                using (StringWriter writerInstance = new StringWriter(codeBuffer, CultureInfo.InvariantCulture))
                {

                    CodeExpressionStatement codeExpressionStatement;

                    foreach (string domainModelType in domainModelTypes)
                    {
                        codeExpressionStatement = new CodeExpressionStatement(
                            new CodeMethodInvokeExpression(
                                new CodeMethodReferenceExpression(
                                    new CodeThisReferenceExpression(), "AddDomainModel"),
                                    new CodeTypeOfExpression(domainModelType)));

                        languageProvider.GenerateCodeFromStatement(codeExpressionStatement, writerInstance, options);
                    }

                }
            }
        }

        /// <summary>
        /// Set to true if the diagram data needs to be loaded (SVG diagram)
        /// </summary>
        protected virtual bool LoadDiagramData
        {
            get { return false; }
        }

        /// <summary>
        /// Called by the engine to allow the processor to identify and then
        /// generate code to run in the post initialization sequence. This code
        /// can initialize variables and perform other set-up.
        /// </summary>
        /// <param name="directiveName">A supported directive name</param>
        /// <param name="codeBuffer">The accumulated text blob where any generated code should be inserted</param>
        /// <param name="languageProvider">A CodeDomProvider in case its useful for the generation -
        /// as in code = languageProvider.GenerateCodeFromXXXX()</param>
        /// <param name="requiresArguments">A dictionary of key, value pairs for the requested attributes</param>
        /// <param name="providesArguments">A dictionary of key, value pairs for the provided attributes</param>
        [SuppressMessage("Microsoft.Globalization", "CA1307:SpecifyStringComparison", MessageId = "System.String.StartsWith(System.String)")]
        protected override void GeneratePostInitializationCode(
            string directiveName, 
                StringBuilder codeBuffer,
                CodeDomProvider languageProvider, 
                IDictionary<string, string> requiresArguments,
                IDictionary<string, string> providesArguments)
        {
            if (string.Equals(directiveName, supportedDirectiveName, StringComparison.OrdinalIgnoreCase))
            {
                // The resolved model file decides the output encoding, so generated text matches
                // the model file's encoding. A missing or empty path leaves the host's encoding
                // unchanged, and generation still goes on; the load then fails at transform time.
                string fileFound = requiresArguments[requiresFileParameter];
                if (!string.IsNullOrEmpty(fileFound))
                {
                    if (File.Exists(fileFound))
                    {
                        Encoding fileEncoding = EncodingHelper.GetEncoding(fileFound);
                        // The false argument leaves this as a default that an explicit output
                        // directive in the template can still override.
                        this.Host.SetOutputEncoding(fileEncoding, false);
                    }
                }
                // The encoding is set even without a language provider; only code emission needs
                // the provider.
                if (languageProvider != null)
                {
                    CodeMethodInvokeExpression methodLoadModelExpression;

                    // Local name derived like the field name, for example
                    // "dependencymodelTransaction"; two directives that provide the same name
                    // would declare the same local twice in the generated code.
                    string transaction = providesArguments[providesModelParameter].ToLower(CultureInfo.InvariantCulture) + "Transaction";
                    CodeVariableDeclarationStatement transactionDeclaration = new CodeVariableDeclarationStatement(
                        new CodeTypeReference(typeof(Transaction)),
                        transaction,
                        new CodePrimitiveExpression(null));

                    CodeExpressionStatement transactionDispose = new CodeExpressionStatement(
                        new CodeMethodInvokeExpression(new CodeVariableReferenceExpression(transaction), "Dispose"));

                    // The transaction starts as null and is disposed in the finally block only
                    // when set, so a failure in BeginTransaction itself does not cause a null
                    // dereference. Disposing an uncommitted transaction rolls back a failed load.
                    CodeStatement transactionCheckDispose = new CodeConditionStatement(
                        new CodeBinaryOperatorExpression(
                        new CodeVariableReferenceExpression(transaction),
                        CodeBinaryOperatorType.IdentityInequality,
                        new CodePrimitiveExpression(null)),
                        transactionDispose);

                    List<CodeStatement> commitStatements = new List<CodeStatement>();

                    CodeVariableDeclarationStatement serializationResultDeclaration = new CodeVariableDeclarationStatement(
                        new CodeTypeReference(typeof(SerializationResult)), "serializationResult",
                        new CodeObjectCreateExpression(new CodeTypeReference(typeof(SerializationResult))));

                    CodeMethodInvokeExpression enableDiagramLoading = null;
                    CodeVariableDeclarationStatement diagramFileNameDeclaration = null;
                    CodeAssignStatement diagramFileNameAssignment = null;

                    // Diagram loading needs the diagram rules enabled on the store before the load
                    // call, which is why that statement is written first in the output.
                    if (LoadDiagramData)
                    {
                        enableDiagramLoading =
                                                new CodeMethodInvokeExpression(
                                                    new CodeMethodReferenceExpression(
                                                        new CodeTypeReferenceExpression(
                                                        "VisualStudioDependenciesManagerDomainModel"), "EnableDiagramRules"),
                                                        new CodePropertyReferenceExpression(new CodeThisReferenceExpression(), "Store"));

                        diagramFileNameDeclaration = new CodeVariableDeclarationStatement(
                            new CodeTypeReference("System.String"), "diagramFileName");


                        // The diagram file is expected next to the model, with ".diagram" appended
                        // to the full model path, for example "Deps.vsdm" gives
                        // "Deps.vsdm.diagram".
                        diagramFileNameAssignment = new CodeAssignStatement(
                                                    new CodeVariableReferenceExpression("diagramFileName"),
                                                    new CodeBinaryOperatorExpression(
                                                    new CodePrimitiveExpression(requiresArguments[requiresFileParameter]), CodeBinaryOperatorType.Add,
                                                    new CodePrimitiveExpression(".diagram")));

                        methodLoadModelExpression =
                                            new CodeMethodInvokeExpression(
                                                new CodeMethodReferenceExpression(
                                                    new CodeFieldReferenceExpression(
                                                    new CodeTypeReferenceExpression(typeof(VisualStudioDependenciesManagerSerializationHelper)), "Instance"),
                                                    "LoadModelAndDiagram"),
                                                    new CodeVariableReferenceExpression("serializationResult"),
                                                    new CodePropertyReferenceExpression(new CodeThisReferenceExpression(), "Store"),
                                                    new CodePrimitiveExpression(requiresArguments[requiresFileParameter]),
                                                    new CodeVariableReferenceExpression("diagramFileName"),
                                                    new CodePrimitiveExpression(null),
                                                    new CodePrimitiveExpression(null));
                    }
                    else
                    {
                        methodLoadModelExpression =
                             new CodeMethodInvokeExpression(
                                 new CodeMethodReferenceExpression(
                                     new CodeFieldReferenceExpression(
                                     new CodeTypeReferenceExpression(typeof(VisualStudioDependenciesManagerSerializationHelper)), "Instance"), "LoadModel"),
                                     new CodeVariableReferenceExpression("serializationResult"),
                                     new CodePropertyReferenceExpression(new CodeThisReferenceExpression(), "Store"),
                                     new CodePrimitiveExpression(requiresArguments[requiresFileParameter]),
                                     new CodePrimitiveExpression(null),
                                     new CodePrimitiveExpression(null));
                    }

                    CodeAssignStatement assignLoadModelExpression = new CodeAssignStatement(
                         new CodeFieldReferenceExpression(
                             new CodeThisReferenceExpression(), providesArguments[providesModelParameter].ToLower(CultureInfo.InvariantCulture) + "Value"),
                             methodLoadModelExpression);

                    commitStatements.Add(serializationResultDeclaration);
                    // The load runs inside a transaction named "Load"; the true argument marks it
                    // as a serializing transaction, which store rules use to tell loading apart
                    // from user edits.
                    commitStatements.Add(new CodeAssignStatement(new CodeVariableReferenceExpression(transaction), new
                                        CodeMethodInvokeExpression(
                                        new CodePropertyReferenceExpression(
                                        new CodePropertyReferenceExpression(
                                        new CodeThisReferenceExpression(), "Store"), "TransactionManager"),
                                        "BeginTransaction", new CodePrimitiveExpression("Load"), new CodePrimitiveExpression(true))));
                    commitStatements.Add(assignLoadModelExpression);
                    // The serializer reports problems through serializationResult instead of
                    // throwing, so a failed load is turned into an exception here. It is thrown
                    // before Commit, so nothing half-loaded is committed.
                    CodeStatement exceptionCheck = new CodeConditionStatement(
                                        new CodePropertyReferenceExpression(
                                            new CodeVariableReferenceExpression
                                            ("serializationResult"), "Failed"), new CodeThrowExceptionStatement(
                                            new CodeObjectCreateExpression(new CodeTypeReference(typeof(SerializationException)),
                                        new CodeVariableReferenceExpression("serializationResult"))));

                    commitStatements.Add(exceptionCheck);

                    commitStatements.Add(new CodeExpressionStatement(new CodeMethodInvokeExpression(
                                                                new CodeVariableReferenceExpression(transaction), "Commit")));

                    // No catch clauses are emitted; exceptions propagate to the template engine,
                    // and the finally block only disposes the transaction.
                    CodeStatement tryCommitStatement = new CodeTryCatchFinallyStatement(commitStatements.ToArray(),
                        new CodeCatchClause[0], new CodeStatement[] { transactionCheckDispose });

                    string validation = requiresArguments[requiresValidationParameter];
                    CodeMethodInvokeExpression validateStoreExpression = null;

                    // Validation runs after the transaction completes and reports into the
                    // transformation's Errors collection; the directive value names the validation
                    // categories to run.
                    if (!string.IsNullOrEmpty(validation))
                    {
                        validateStoreExpression = new CodeMethodInvokeExpression(
                            new CodeThisReferenceExpression(), "ValidateStore", new CodePrimitiveExpression(validation),
                                  new CodePropertyReferenceExpression(new CodeThisReferenceExpression(), "Errors"));
                    }

                    CodeGeneratorOptions options = new CodeGeneratorOptions();
                    options.BlankLinesBetweenMembers = true;
                    options.IndentString = "    ";
                    options.VerbatimOrder = true;
                    options.BracingStyle = "C";

                    using (StringWriter writerInstance = new StringWriter(codeBuffer, CultureInfo.InvariantCulture))
                    {
                        // Output order matters: rules, diagram file name, transaction declaration,
                        // the try block, then validation. The transaction local must be declared
                        // outside the try so the finally block can see it.
                        if (enableDiagramLoading != null)
                        {
                            languageProvider.GenerateCodeFromStatement(new CodeExpressionStatement(enableDiagramLoading), writerInstance, options);
                        }

                        if (diagramFileNameDeclaration != null)
                        {
                            languageProvider.GenerateCodeFromStatement(diagramFileNameDeclaration, writerInstance, options);
                            languageProvider.GenerateCodeFromStatement(diagramFileNameAssignment, writerInstance, options);
                        }

                        languageProvider.GenerateCodeFromStatement(transactionDeclaration, writerInstance, options);

                        languageProvider.GenerateCodeFromStatement(tryCommitStatement, writerInstance, options);

                        if (validateStoreExpression != null)
                        {
                            languageProvider.GenerateCodeFromStatement(new CodeExpressionStatement(validateStoreExpression), writerInstance, options);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called by the engine for each of the supplied argument values for the named directive.
        /// This allows the processor to manipulate or transform the values in some way.
        /// </summary>
        /// <param name="directiveName">A supported directive name</param>
        /// <param name="requiresArguments">A dictionary of key, value pairs for the requested attributes</param>
        /// <param name="providesArguments">A dictionary of key, value pairs for the provided attributes</param>
        protected override void PostProcessArguments(string directiveName,
            IDictionary<string, string> requiresArguments, IDictionary<string, string> providesArguments)
        {
            if (string.Equals(directiveName, supportedDirectiveName, StringComparison.OrdinalIgnoreCase))
            {
                // The file name is resolved against the host here, before any code generation, so
                // the generated load call and the encoding check both see the resolved path rather
                // than what the template wrote.
                requiresArguments[requiresFileParameter] = this.Host.ResolvePath(requiresArguments[requiresFileParameter]);
            }
        }

        /// <summary>
        /// Provides a list of namespace imports that will be added by the processor;
        /// these specify namespaces that don't need to be explicitly
        /// qualified when used in the generated code.
        /// </summary>
        /// <returns>A string array containing the namespace names</returns>
        public override string[] GetImportsForProcessingRun()
        {
            List<string> list = new List<string>(base.GetImportsForProcessingRun());
            list.Add("Microsoft.VisualStudio.Modeling");
            list.Add("System.CodeDom.Compiler");
            list.Add("ZalbeRia.VSDM.DependenciesModel");

            return list.ToArray();
        }

        /// <summary>
        /// Provides the absolute path to any assemblies that should be
        /// referenced when compiling the generated transformation code;
        /// typically this can simply be a return of the result of calling the
        /// System.Type.Assembly.Location property of a type in the assembly.
        /// </summary>
        /// <returns>A string array containing the names of assemblies</returns>
        public override string[] GetReferencesForProcessingRun()
        {
            List<string> list = new List<string>(base.GetReferencesForProcessingRun());

            // The generated transformation refers to this assembly's types, the diagram types and
            // the store, so all three assemblies must be referenced for it to compile.
            list.Add(this.GetType().Assembly.Location);
            list.Add(typeof(Diagram).Assembly.Location);
            list.Add(typeof(Store).Assembly.Location);

            return list.ToArray();
        }
    }

    /// <summary>
    /// Only the sealed class is registered with the host under
    /// DependenciesModelDirectiveProcessorName; the base stays open so a subclass can override
    /// LoadDiagramData.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    [SuppressMessage("Microsoft.Design", "CA1052:StaticHolderTypesShouldBeSealed",Justification="Needs to be sealed - otherwise DSL entry fails")]
    public sealed class DependenciesModelDirectiveProcessor : DependenciesModelDirectiveProcessorBase { }
}
