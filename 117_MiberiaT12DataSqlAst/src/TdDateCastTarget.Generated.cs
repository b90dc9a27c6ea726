/*
 * Defines an immutable syntax tree node for a cast target. It holds a required SqlDateTime, an
 * optional time zone and an optional data type attribute, and reports the date-time's value as its
 * data type. Nodes come from four sources: validating constructors that reject a null DateTime,
 * Copy and Replace (which create nodes through TdEmit.Instance), the nested Builder, and the
 * Serializer, which reads children back in the order it writes them. The three children are
 * exposed to the generic tree machinery as slots 0 to 2. Every constructor reads the static
 * InitToken, so the static constructor runs before any instance exists.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common;
using BaseBuilder = Zenletia.Common.AST.BaseBuilder;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdDateCastTarget : SqlCastTarget , IT12DataAst
    {
        /// <summary>
        /// Required child, set by the validating constructors; the error, text and PlainAtom
        /// constructors never assign it, so it stays null on those nodes.
        /// </summary>
        public readonly SqlDateTime DateTime;
        public readonly Option<TdAtTimeZone> Timezone;
        public readonly Option<TdDataTypeAttribute> DataAttribute;

        public override SqlType? GetDataType()
        {
            // The cast's data type is taken directly from the date-time child's Value, so the
            // optional time zone and attribute never affect it.
            return DateTime.Value;
        }

        public const string NodeName = "DateCastTarget";


        /// <summary>
        /// Read in every instance constructor; that read triggers the static constructor, which
        /// copies the token from TdLanguageServices.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory = null;

        /// <summary>
        /// Returned by Serializer.Key to identify this node type in serialized data.
        /// </summary>
        const long uniqueKey = 639276723623426234L;


        // Init call 

        [ExcludeFromCodeCoverage] internal TdDateCastTarget(SqlDateTime dateTime, Option<TdAtTimeZone> timezone, Option<TdDataTypeAttribute> dataAttribute) : this(MemberValidation(dateTime) ? dateTime : default, timezone, dataAttribute, default) { }
        /// <summary>
        /// Throws ArgumentNullException named "DateTime" on null and otherwise returns true, so it
        /// can run inside the constructor-chain ternary where no statements are allowed; the
        /// ternary therefore always passes dateTime through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage] private static bool MemberValidation(SqlDateTime dateTime)
        {
            if (dateTime == null) throw new ArgumentNullException("DateTime", "TdDateCastTarget must not contain null members.");
            
            return true;
        }
        /// <summary>
        /// The unused int parameter only gives this overload a signature distinct from the internal
        /// three-argument constructor. It performs no null check, which is why the Serializer can
        /// call it directly with values read from the stream.
        /// </summary>
        [ExcludeFromCodeCoverage] protected TdDateCastTarget(SqlDateTime dateTime, Option<TdAtTimeZone> timezone, Option<TdDataTypeAttribute> dataAttribute, int __filler) : base(0) 
        { 
            // We keep InitToken statically to force it's own class init
            
            var _ = InitToken;
            
            this.DateTime = dateTime;
            this.Timezone = timezone;
            this.DataAttribute = dataAttribute;
        }

        // init call
        [ExcludeFromCodeCoverage] internal TdDateCastTarget(SqlDateTime dateTime, Option<TdAtTimeZone> timezone, Option<TdDataTypeAttribute> dataAttribute, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(dateTime) ? dateTime : default, timezone, dataAttribute) { }

        /// <summary>
        /// Location-aware variant; the false passed to the base marks the node as not an error,
        /// matching the isError parameter of the overload below.
        /// </summary>
        [ExcludeFromCodeCoverage] protected TdDateCastTarget(ref LocationInfo locationInfo, SqlDateTime dateTime, Option<TdAtTimeZone> timezone, Option<TdDataTypeAttribute> dataAttribute) : base(ref locationInfo, false) 
        { 
            // We keep InitToken statically to force it's own class init
            
            var _ = InitToken;
            
            this.DateTime = dateTime;
            this.Timezone = timezone;
            this.DataAttribute = dataAttribute;
        }

        /// <summary>
        /// Leaves DateTime, Timezone and DataAttribute at their defaults, so only the base state is
        /// set.
        /// </summary>
        [ExcludeFromCodeCoverage] protected TdDateCastTarget(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
        { 
            // We keep InitToken statically to force it's own class init
            
            var _ = InitToken;
        }


        [ExcludeFromCodeCoverage] protected internal TdDateCastTarget(Sequence<PlainAtom> text) : base(text) 
        { 
            // We keep InitToken statically to force it's own class init
            
            var _ = InitToken;
        }

        // Error node constructors

        [ExcludeFromCodeCoverage] protected internal TdDateCastTarget(ref LocationInfo locationInfo) : base(ref locationInfo, true) 
        { 
            // We keep InitToken statically to force it's own class init
            
            var _ = InitToken;
        }
        [ExcludeFromCodeCoverage] protected TdDateCastTarget(PlainAtom node) : base(node) 
        { 
            // We keep InitToken statically to force it's own class init
            
            var _ = InitToken;
        }

        // AST interface

        [ExcludeFromCodeCoverage] protected override int AstType { get { return TdConstants.DateCastTarget; } }
        /// <summary>
        /// Maps a child index to its value: 0 is DateTime, 1 is Timezone and 2 is DataAttribute.
        /// The optional children fill the slot through their Option.
        /// </summary>
        [ExcludeFromCodeCoverage] protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(DateTime);
                case 1: return Timezone.Fill(ref slot);
                case 2: return DataAttribute.Fill(ref slot);
                // Any index other than 0 to 2, including negatives, is rejected; this range must
                // stay in step with SlotCount.
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage] protected override int SlotCount { get { return 3; } }

        // Factories

        [ExcludeFromCodeCoverage] public static Factory<TdDateCastTarget, Builder> Factory { get { if (factory is null) factory = new NodeFactory(); return factory; } }
        /// <summary>
        /// A null argument keeps the current value, because of the ?? and HasValue checks. For the
        /// options, omitting the argument keeps the existing time zone, while passing an empty
        /// Option replaces it with an empty one. A null dateTime cannot clear the required child.
        /// TrackCopy then links the new node to the optional tracker source.
        /// </summary>
        [ExcludeFromCodeCoverage] public TdDateCastTarget Copy(SqlDateTime dateTime = null, Option<TdAtTimeZone>? timezone = default, Option<TdDataTypeAttribute>? dataAttribute = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdDateCastTarget res = TdEmit.Instance.CreateDateCastTarget(dateTime ?? DateTime, timezone.HasValue ? timezone.Value : Timezone, dataAttribute.HasValue ? dataAttribute.Value : DataAttribute);
            TrackCopy(res, trackerTokenSource);
            return res;
        }

        [ExcludeFromCodeCoverage] protected override Compound Replace(ReplacerContext ctx)
        {
	        // Each child is passed through the replacer context and the node is rebuilt from the
	        // results; the original node is left untouched.
	        return TdEmit.Instance.CreateDateCastTarget(ctx.Apply<SqlDateTime>(DateTime), ctx.Apply<TdAtTimeZone>(Timezone), ctx.Apply<TdDataTypeAttribute>(DataAttribute));
        }

        // Inherited from IAst

        [ExcludeFromCodeCoverage] public override LanguageServices Services { get { return TdLanguageServices.Instance; } }

        static TdDateCastTarget()
        {
            InitToken = TdLanguageServices.InitToken;
        }

		/// <summary>
		/// Supplies error nodes, from a location or from raw text, and builders for the generic
		/// Factory API.
		/// </summary>
		[ExcludeFromCodeCoverage] private class NodeFactory : Factory<TdDateCastTarget, Builder>
        {
            // // Error node factories
            [ExcludeFromCodeCoverage] protected override TdDateCastTarget CreateErrorNode(ref LocationInfo location) { return new TdDateCastTarget(ref location); }
            [ExcludeFromCodeCoverage] protected override TdDateCastTarget CreateErrorNode(Sequence<PlainAtom> text) { return new TdDateCastTarget(text); }

            // Builder factory
            [ExcludeFromCodeCoverage] public override Builder CreateBuilder(TdDateCastTarget node) { return new Builder(node); }
        }

        // Serializer

        [Export(typeof(ISerializerDelegate)), ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TdDateCastTarget>
        {
            [ExcludeFromCodeCoverage] public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Order matters: DateTime, then Timezone, then DataAttribute, exactly the order
            /// CreateObject reads them back.
            /// </summary>
            [ExcludeFromCodeCoverage] protected override void WriteChildren(TdDateCastTarget node, SerializerContext ctx)
            {
                ctx.Write<SqlDateTime>(node.DateTime);
                
                node.Timezone.Serialize(ctx);
                
                node.DataAttribute.Serialize(ctx);
            }

            [ExcludeFromCodeCoverage] protected override TdDateCastTarget CreateObject(SerializerContext ctx)
            {
                // Reads the three values in write order and uses the non-validating constructor,
                // so a null read for DateTime is not rejected here.
                return new TdDateCastTarget((SqlDateTime)ctx.Read(),
                                        Option<TdAtTimeZone>.Read(ctx),
                                        Option<TdDataTypeAttribute>.Read(ctx),
                                        default);
            }
        }

        // Builder

        [ExcludeFromCodeCoverage] public new class Builder : CompoundBuilder<TdDateCastTarget>
        {
            /// <summary>
            /// Each Member holds either a direct value or a nested builder; BuildImpl prefers the
            /// nested builder's output.
            /// </summary>
            private Member<SqlDateTime> dateTime;
            private Member<TdAtTimeZone> timezone;
            private Member<TdDataTypeAttribute> dataAttribute;

            public Builder(TdDateCastTarget origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // The optional children are copied only when present, so an absent option
                    // leaves the Member empty.
                    dateTime.Value = origin.DateTime;
                    
                    if (origin.Timezone.HasValue)
                    {
                        timezone.Value = origin.Timezone.Value;
                    }
                    
                    if (origin.DataAttribute.HasValue)
                    {
                        dataAttribute.Value = origin.DataAttribute.Value;
                    }
                }
            }

            // We need to disambiguate only in builder.
            public override int TypeId { get { return (int)TdConstants.DateCastTarget; } }

            /// <summary>
            /// The required DateTime rejects null at assignment, while the Timezone and
            /// DataAttribute setters accept null.
            /// </summary>
            public SqlDateTime DateTime { get { return dateTime.Value; } set { dateTime.SetValue(value ?? throw new ArgumentNullException("value", "DateTime value can't be null."), this); } }
            public TBuilder GetDateTimeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDateTime where TBuilder : global::Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref dateTime); }
            public void SetDateTimeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDateTime { dateTime.SetBuilder(builder, this); }
            /// <summary>
            /// The static lambda returns a reference to the builder's own field, so the proxy reads
            /// and writes that Member in place without capturing state.
            /// </summary>
            public MemberProxy<SqlDateTime> GetDateTimeSlot() { return CreateMemberProxy(this, static (builder) => ref builder.dateTime); }
            public TdAtTimeZone Timezone { get { return timezone.Value; } set { timezone.SetValue(value, this); } }
            public TBuilder GetTimezoneBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdAtTimeZone where TBuilder : global::Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref timezone); }
            public void SetTimezoneBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdAtTimeZone { timezone.SetBuilder(builder, this); }
            public MemberProxy<TdAtTimeZone> GetTimezoneSlot() { return CreateMemberProxy(this, static (builder) => ref builder.timezone); }
            public TdDataTypeAttribute DataAttribute { get { return dataAttribute.Value; } set { dataAttribute.SetValue(value, this); } }
            public TBuilder GetDataAttributeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdDataTypeAttribute where TBuilder : global::Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref dataAttribute); }
            public void SetDataAttributeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdDataTypeAttribute { dataAttribute.SetBuilder(builder, this); }
            public MemberProxy<TdDataTypeAttribute> GetDataAttributeSlot() { return CreateMemberProxy(this, static (builder) => ref builder.dataAttribute); }
            
            protected override TdDateCastTarget BuildImpl() 
            { 
                if (Origin != null)
                {
                    // Each optional value is wrapped in Option.New, so Copy receives a provided
                    // Option and replaces the origin's value instead of keeping it. A null from
                    // dateTime.GetValue() makes Copy fall back to the origin's DateTime.
                    return Origin.Copy(dateTime.GetValue(), Option.New<TdAtTimeZone>(timezone.Builder?.Build() ?? timezone.Value),
                                Option.New<TdDataTypeAttribute>(dataAttribute.Builder?.Build() ?? dataAttribute.Value),
                                CopyTrackerToken); 
                }
                // Without an origin, an ArgumentNullException raised while creating the node is
                // rethrown as the builder's missing-member exception.
                try
                { 
                    return TdEmit.Instance.DateCastTarget(dateTime.GetValue(), timezone.Builder?.Build() ?? timezone.Value,
                                    dataAttribute.Builder?.Build() ?? dataAttribute.Value);
                 }
                catch(ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);      
                }
            }
        }
    }
}
