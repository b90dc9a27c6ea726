/*
 * Defines the Snowflake syntax-tree node for an optional WITH keyword followed by a sequence of
 * SqlNameExprValue items, usable as a routine characteristic and as a DDL option. Only the
 * sequence is checked for null, because the keyword is an Option that may be empty. Copy, Replace
 * and the nested Builder create new nodes through SfEmit. The Builder models the keyword as a
 * nullable flag, and it keeps the properties either as a sequence or as a sequence builder created
 * on demand.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    public class SfWithProvision : SfCompound, ISqlRoutineCharacteristic, ISqlDdlOption
    {
        public const string  NodeName = "WithProvision";

        public readonly Option<SqlKeyword> With;
        public readonly Sequence<SqlNameExprValue> Properties;

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Sequence<SqlNameExprValue> properties)
        {
            string name = null;
            if(properties is null) name = "Properties";

            if (!(name is null))
            {
                throw new ArgumentNullException(name, $"{nameof(SfWithProvision)} must not contain null members.");
            }

            return true;
        }
 
   
        [ExcludeFromCodeCoverage]
        internal SfWithProvision(Option<SqlKeyword> with, Sequence<SqlNameExprValue> properties) : this(MemberValidation(properties) ? with : default, properties, 0) { }

        [ExcludeFromCodeCoverage]
        internal SfWithProvision(Option<SqlKeyword> with, Sequence<SqlNameExprValue> properties, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(properties) ? with : default, properties) { }

        [ExcludeFromCodeCoverage]
        protected SfWithProvision(Option<SqlKeyword> with, Sequence<SqlNameExprValue> properties, int __filler) : base(0)
        {
            this.With = with;
            this.Properties = properties;
        }
 
        [ExcludeFromCodeCoverage]
        protected SfWithProvision(ref LocationInfo locationInfo, Option<SqlKeyword> with, Sequence<SqlNameExprValue> properties) : base(ref locationInfo, false)
        {
            this.With = with;
            this.Properties = properties;
        }

        [ExcludeFromCodeCoverage]
        protected SfWithProvision(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal SfWithProvision(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal SfWithProvision(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SfWithProvision(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SfConstants.WithProvision;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Option and Sequence fill the slot themselves; slot 0 is the keyword and slot 1 is
            // the properties.
            if (index == 0) return this.With.Fill(ref slot);
            if (index == 1) return this.Properties.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }       
   
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<SfWithProvision, Builder> Factory => factory ?? (factory = new NodeFactory());
        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public SfWithProvision Copy(bool? with = null, Sequence<SqlNameExprValue> properties = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SfEmit.Instance.CreateWithProvision(with is null ? this.With : with.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.With : (Option<SqlKeyword>)Option.Empty, properties is null ? this.Properties : properties);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }


        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to both the optional keyword and the properties sequence.
            return SfEmit.Instance.CreateWithProvision(ctx.Apply(this.With), ctx.Apply(this.Properties));
        }

        // auxiliary nested classes

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SfWithProvision, Builder>
        {
            protected override SfWithProvision CreateErrorNode(ref LocationInfo location) {
                 return new SfWithProvision(ref location);
            }
            protected override SfWithProvision CreateErrorNode(Sequence<PlainAtom> text) {
                 return new SfWithProvision(text);
            }
            public override Builder CreateBuilder(SfWithProvision node)
            {
                return new Builder(node);
            }
        }
   
        // serialization

        const long uniqueKey = 639276724022674971L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfWithProvision>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SfWithProvision node, SerializerContext ctx)
            {
                // The keyword is written first, then the properties. CreateObject reads them back
                // in the same order because its arguments are evaluated left to right.
                node.With.Serialize(ctx);
                node.Properties.Serialize(ctx);
            }

            protected override SfWithProvision CreateObject(SerializerContext ctx)
            {
                return new SfWithProvision(Option<SqlKeyword>.Read(ctx), Sequence<SqlNameExprValue>.Read(ctx), 0);
            }
        }
   
        // builder

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SfWithProvision>
        {
            /// <summary>
            /// Null means "not set". When building from an origin, that keeps the origin's keyword.
            /// </summary>
            bool? with;
            Sequence<SqlNameExprValue> properties;
            SequenceBuilder<SqlNameExprValue> propertiesBuilder;

            public Builder(SfWithProvision origin = null) : base(origin)
            {
                if(!(origin is null))
                {
                        // Only a present keyword carries over, as true. An absent keyword leaves
                        // with null, which Copy treats as "keep the origin's empty option".
                        if(origin.With.HasValue)
                            this.with = origin.With.HasValue;
                        this.properties = origin.Properties;
                
                }
            }

            public override int TypeId => SfConstants.WithProvision;
           
            #region Properties

            public bool? With
            {
                get => with;
                set {
                    with = value;
                    this.SetModified();
                }
            }
   
            public SequenceBuilder<SqlNameExprValue> PropertiesBuilder
            {
                // Created on first access from the current sequence. Once it exists, BuildImpl
                // builds from it and ignores properties.
                get => propertiesBuilder ?? (propertiesBuilder = this.CreateSequenceBuilder(properties));
            }

            public Sequence<SqlNameExprValue> Properties
            {
                get => properties;
                set {
                    properties = value;
                    this.SetModified();
                    // Dropping the sequence builder makes the sequence just assigned the one that
                    // BuildImpl uses.
                    this.propertiesBuilder = null;
                }
            }
   
            #endregion
         
   
            protected override SfWithProvision BuildImpl()
            {
                if(!(Origin is null)) {
                    // With an origin, a null with or null properties keeps the origin's value for
                    // that child.
                    return Origin.Copy(this.with,
                        this.propertiesBuilder?.Build() ?? this.properties,
                        this.CopyTrackerToken);
                }

                try 
                {
                    // Without an origin, the nullable flag goes to the emitter unchanged, along
                    // with the built properties and the builder's Comments.
                    return SfEmit.Instance
                        .WithProvision(this.With,
                        this.propertiesBuilder?.Build() ?? this.properties,
                        this.Comments);
                }
                catch(ArgumentNullException x) 
                {
                    // Any ArgumentNullException raised while emitting is rethrown as the exception
                    // returned by GetMissingMemberException.
                    throw GetMissingMemberException(x);
                }
            }

        }

    }
}
