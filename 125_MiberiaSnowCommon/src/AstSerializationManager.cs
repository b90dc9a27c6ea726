/*
 * Serializes a parsed input AST through every imported serializer factory at once.
 * SerializeInputAst first checks that factories and an assessment setup exist. It then has each
 * factory create a serializer and wraps them all in an AstSerializerComposite, which forwards
 * every call to each serializer in turn. Next it builds a context around that composite, and the
 * "AstSerialization" collector walks the tree from the builder's origin. Serialize runs once,
 * after the walk ends. The XML factory and the abstract AstSerializer base plug into this
 * pipeline.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.Common
{
    /// <summary>
    /// Manages the serialization of parsed Input AST and Snow structures.
    /// </summary>
    [Export(typeof(AstSerializationManager))]
    public class AstSerializationManager
    {
        /// <summary>
        /// Filled by ImportMany. When this is null or empty, SerializeInputAst does nothing.
        /// </summary>
        internal readonly IEnumerable<IAstSerializerFactory> SerializerFactories;
        internal readonly AssessmentSetup AssessmentSetup;
        protected internal readonly string InputPath;

        /// <summary>
        /// Initializes a new instance of the <see cref="AstSerializationManager" /> class.
        /// </summary>
        /// <param name="assessmentSetup"></param>
        /// <param name="serializerFactories"></param>
        [ImportingConstructor]
        public AstSerializationManager(
            AssessmentSetup assessmentSetup,
            IMigrationDataService migrationDataService,
            [ImportMany]
            IEnumerable<IAstSerializerFactory> serializerFactories)
        {
            this.AssessmentSetup = assessmentSetup;
            // The input path is read once, at construction. Each factory gets it as the input
            // folder.
            this.InputPath = migrationDataService.InputPath;
            this.SerializerFactories = serializerFactories;
        }

        public void SerializeInputAst(
            AstSource source,
            AstSourceBuilder builder,
            TransformationVisitors transformationVisitors)
        {
            // Skips all work, creating no serializer and visiting no node, when the preconditions
            // in CanExecuteSerialization fail.
            if (!CanExecuteSerialization())
            {
                return;
            }

            IAstSerializer astSerializer = PrepareSerializerToUse(source);

            // The context holds the composite, so visitors that write through
            // context.AstSerializer reach every serializer. The conversion status provider is
            // built here from the setup and the builder.
            var context = new AstSerializationContext(builder, astSerializer, new ConversionStatusProvider(AssessmentSetup, builder))
            {
                CurrentFileLocator = source.GetLocatorToken()
            };
            // Parent tracking is switched on before the visitor runs, so it is in effect for the
            // whole traversal.
            context.EnableParentTracking();

            // The collector is looked up by name. It walks from builder.Origin and passes the
            // shared context to each node it visits.
            var visitor = transformationVisitors.GetCollector<AstSerializationContext>("AstSerialization");
            visitor.Execute(builder.Origin, context);
            // Output is produced only after the full tree has been visited. The composite calls
            // Serialize on each serializer in factory order.
            context.AstSerializer.Serialize();
        }

        private IAstSerializer PrepareSerializerToUse(AstSource source)
        {
            // The array is sized by Count() and then filled by a second pass over the same
            // sequence. Both passes must yield the same factories in the same order.
            var serializers = new IAstSerializer[SerializerFactories.Count()];
            var index = 0;
            foreach (var serializerFactory in SerializerFactories)
            {
                // Every factory receives the same input folder and the source's item name.
                serializers[index++] = serializerFactory.CreateSerializer(this.InputPath, source.GetItemName());
            }

            return new AstSerializerComposite(serializers);
        }

        /// <summary>
        /// The checks short-circuit, so Any() is never called on a null sequence.
        /// </summary>
        bool CanExecuteSerialization() => SerializerFactories != null && SerializerFactories.Any()
            && AssessmentSetup != null;
    }

    public class XmlAstSerializerFactory : IAstSerializerFactory
    {
        public XmlAstSerializerFactory(string outputPath)
        {
            // The output folder is fixed per factory and handed to each XmlAstSerializer it
            // creates.
            this.OutputPath = outputPath;
        }

        string OutputPath { get; set; }

        public IAstSerializer CreateSerializer(string inputFolder, string inputFilePath)
        {
            return new XmlAstSerializer(OutputPath, inputFolder, inputFilePath);
        }
    }

    public abstract class AstSerializer : IAstSerializer
    {
        public abstract void AddAtom(IAtom atom, AstSerializationContext ctx);
        public abstract void AddCompound(ICompound compound, AstSerializationContext ctx, ILocationService locationService);
        public abstract void Serialize();
        public abstract void SetParentAsCurrent();

        /// <summary>
        /// By default the status is the provider's conversion status as a string. Subclasses can
        /// override it.
        /// </summary>
        protected virtual string GetMigrationStatus(ICompound compound, AstSerializationContext ctx) 
            => ctx.ConversionStatusProvider.GetConversionStatus(compound).ToString();
    }

    public class AstSerializerComposite : IAstSerializer
    {
        private readonly IEnumerable<IAstSerializer> serializers;

        /// <summary>
        /// With params, zero serializers is allowed; every forwarded call then does nothing.
        /// </summary>
        public AstSerializerComposite(params IAstSerializer[] serializers)
        {
            this.serializers = serializers;
        }

        public void AddAtom(IAtom atom, AstSerializationContext ctx)
        {
            foreach (var serializer in this.serializers)
            {
                serializer.AddAtom(atom, ctx);
            }
        }

        public void AddCompound(ICompound compound, AstSerializationContext ctx, ILocationService locationService)
        {
            foreach (var serializer in serializers)
            {
                serializer.AddCompound(compound, ctx, locationService);
            }
        }

        public void Serialize()
        {
            foreach (var serializer in serializers)
            {
                serializer.Serialize();
            }
        }

        public void SetParentAsCurrent()
        {
            foreach (var serializer in this.serializers)
            {
                serializer.SetParentAsCurrent();
            }
        }
    }
}
