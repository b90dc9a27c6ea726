/*
 * Models a syntax node with four readonly children: an SQL keyword, a punctuator, an Ora keyword
 * and a final part from the OraPlSqlBulkExceptionsFinal hierarchy. The internal constructors
 * null-check all four children before the fields are set, while the error constructors leave the
 * fields null. GetSlot, the Serializer, Copy and Replace all take the children in the order Sql,
 * Percent, Bulk_Exceptions, FinalPart, so that order must stay the same in all of them. The nested
 * Builder edits only the final part. It rebuilds through OraEmit, either by copying an origin node
 * or by emitting a fresh one.
 */
using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// This class has been generated. Do not change it, 
    /// as any change made to it will be lost on the next generation.
    /// </summary>
    public class OraPlSqlBulkExceptions : SqlExpr, IOraAst
    {
        public readonly SqlKeyword Sql;
        public readonly SqlPunctuator Percent;
        public readonly OraKeyword Bulk_Exceptions;
        public readonly OraPlSqlBulkExceptionsFinal FinalPart;

        public const string NodeName = "PlSqlBulkExceptions";

        /// <summary>
        /// The static constructor reads OraLanguageServices.InitToken into this field, so the first
        /// use of this type touches OraLanguageServices' static state. Each instance constructor
        /// reads the field again through a discard.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;

        static OraPlSqlBulkExceptions()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        protected override Precedence Precedence => Precedence.Min;

        /// <summary>
        /// MemberValidation runs inside the argument list, so a null child throws
        /// ArgumentNullException before any field is set. The ternary always yields sql, because
        /// validation either returns true or throws. The trailing 0 selects the non-validating
        /// constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPlSqlBulkExceptions(SqlKeyword sql, SqlPunctuator percent, OraKeyword bulk_Exceptions, OraPlSqlBulkExceptionsFinal finalPart) :   
            this(MemberValidation(sql, percent, bulk_Exceptions, finalPart) ? sql : null,         percent, bulk_Exceptions, finalPart, 0) { }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword sql, SqlPunctuator percent, OraKeyword bulk_Exceptions, OraPlSqlBulkExceptionsFinal finalPart) 
        {
            // The chain stops at the first null in the order Sql, Percent, Bulk_Exceptions,
            // FinalPart. For example, with sql and finalPart both null the exception names only
            // "Sql".
            var invalidMember = 
                sql == null ? "Sql" :
                percent == null ? "Percent" :
                bulk_Exceptions == null ? "Bulk_Exceptions" :
                finalPart == null ? "FinalPart" :
                null;
            if (invalidMember != null) 
            {
                throw new System.ArgumentNullException(invalidMember, "OraPlSqlBulkExceptions must not contain null members.");
            }
            return true;
        }
    
        /// <summary>
        /// This constructor does not validate, and the int only tells it apart from the overload
        /// above. The Serializer calls it directly, so deserialized children are not null-checked.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPlSqlBulkExceptions(SqlKeyword sql, SqlPunctuator percent, OraKeyword bulk_Exceptions, OraPlSqlBulkExceptionsFinal finalPart, int __filler) : base(0) 
        {
            _ = InitToken;
            
            Sql = sql;
            Percent = percent;
            Bulk_Exceptions = bulk_Exceptions;
            FinalPart = finalPart;
        }

        /// <summary>
        /// Validates the same way as the first internal constructor, then passes the location by
        /// ref to the base with isError false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPlSqlBulkExceptions(SqlKeyword sql, SqlPunctuator percent, OraKeyword bulk_Exceptions, OraPlSqlBulkExceptionsFinal finalPart, ref LocationInfo locationInfo) :   
            this(ref locationInfo, MemberValidation(sql, percent, bulk_Exceptions, finalPart) ? sql : null,         percent, bulk_Exceptions, finalPart) { }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPlSqlBulkExceptions(ref LocationInfo locationInfo, SqlKeyword sql, SqlPunctuator percent, OraKeyword bulk_Exceptions, OraPlSqlBulkExceptionsFinal finalPart) : base(ref locationInfo, false) 
        {
            _ = InitToken;
            
            Sql = sql;
            Percent = percent;
            Bulk_Exceptions = bulk_Exceptions;
            FinalPart = finalPart;
        }
        
        /// <summary>
        /// The error constructors below leave all four children null and hand only the location,
        /// raw text or atom, and any error flag, to the base. The location-only form always passes
        /// true, and NodeFactory uses that form and the text form for its error nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPlSqlBulkExceptions(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
        {
            _ = InitToken;
            
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraPlSqlBulkExceptions(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
            
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraPlSqlBulkExceptions(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
            
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPlSqlBulkExceptions(PlainAtom node) : base(node)
        {
            _ = InitToken;
            
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.PlSqlBulkExceptions; } }

        /// <summary>
        /// Indices 0 to 3 map to the children in declaration order, matching SlotCount of 4, and
        /// any other index throws ArgumentException. Adding a child means changing this switch,
        /// SlotCount, the Serializer, Copy and Replace together.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(Sql);
                case 1: return slot.Fill(Percent);
                case 2: return slot.Fill(Bulk_Exceptions);
                case 3: return slot.Fill(FinalPart);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        /// <summary>
        /// The NodeFactory is created on the first read of Factory and reused after that.
        /// </summary>
        static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<OraPlSqlBulkExceptions, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPlSqlBulkExceptions, Builder>
        {
            protected override OraPlSqlBulkExceptions CreateErrorNode(ref LocationInfo location) 
            {
                return new OraPlSqlBulkExceptions(ref location);
            }
        
            protected override OraPlSqlBulkExceptions CreateErrorNode(Sequence<PlainAtom> text) 
            {
                return new OraPlSqlBulkExceptions(text);
            }

            public override Builder CreateBuilder(OraPlSqlBulkExceptions node) 
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Only the final part can be swapped, and a null finalPart keeps the current one, so Copy
        /// cannot clear it. The three tokens are passed on as the same objects. The new node comes
        /// from OraEmit.Instance, and TrackCopy links it to this node through the optional tracker
        /// token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new OraPlSqlBulkExceptions Copy(OraPlSqlBulkExceptionsFinal finalPart = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreatePlSqlBulkExceptions(
                Sql,
                Percent,
                Bulk_Exceptions,
                finalPart ?? FinalPart);
            TrackCopy(copy, trackerTokenSource);
            
            return copy;
        }
        
        /// <summary>
        /// Passes each child through ctx.Apply in slot order and builds the replacement through
        /// OraEmit.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) 
        {
            return OraEmit.Instance.CreatePlSqlBulkExceptions(
                ctx.Apply(Sql),
                ctx.Apply(Percent),
                ctx.Apply(Bulk_Exceptions),
                ctx.Apply(FinalPart));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPlSqlBulkExceptions>
        {
            
            /// <summary>
            /// Returns the fixed uniqueKey constant. The Export attribute registers this class as
            /// an ISerializerDelegate.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
            
            protected override void WriteChildren(OraPlSqlBulkExceptions node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Sql);
                ctx.Write(node.Percent);
                ctx.Write(node.Bulk_Exceptions);
                ctx.Write(node.FinalPart);
            }
            
            /// <summary>
            /// Reads the four children back in the order WriteChildren wrote them and casts each
            /// one to its field type. An object of the wrong type fails at its cast.
            /// </summary>
            protected override OraPlSqlBulkExceptions CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new OraPlSqlBulkExceptions(
                    (SqlKeyword)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    (OraKeyword)ctx.Read(),
                    (OraPlSqlBulkExceptionsFinal)ctx.Read(), 0);
            }
        }
        
        const long uniqueKey = 639276723780066046L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlSqlBulkExceptions>
        {
            /// <summary>
            /// Only the final part is editable here. Without an origin, only this member and
            /// Comments are handed to OraEmit. The member is passed by ref to GetBuilder and to the
            /// slot proxy, so their changes land in this field.
            /// </summary>
            private Member<OraPlSqlBulkExceptionsFinal> finalPart;

            /// <summary>
            /// Seeds the final part from origin when one is given. With no origin it stays unset
            /// until FinalPart or a child builder fills it.
            /// </summary>
            public Builder(OraPlSqlBulkExceptions origin = null) : base(origin)
            {
                if(origin != null)
                {
                    this.finalPart.Value = origin.FinalPart;
                }
            }

            public override int TypeId { get { return OraConstants.PlSqlBulkExceptions; } }

            public OraPlSqlBulkExceptionsFinal FinalPart
            {
                get { return finalPart.Value; }
                // Null is rejected with ArgumentNullException, so a final part that has been set
                // cannot be cleared through this property.
                set { finalPart.SetValue(value ?? throw new ArgumentNullException("value", "FinalPart value can't be null."), this); }
            }

            public TBuilder GetFinalPartBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraPlSqlBulkExceptionsFinal
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref finalPart);
            }

            public void SetFinalPartBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraPlSqlBulkExceptionsFinal
            {
                finalPart.SetBuilder(builder, this);
            }

            /// <summary>
            /// The static lambda returns a ref to finalPart, so the proxy reads and writes this
            /// builder's field without capturing any state.
            /// </summary>
            public MemberProxy<OraPlSqlBulkExceptionsFinal> GetFinalPartSlot()
            {
                return CreateMemberProxy<Builder, OraPlSqlBulkExceptionsFinal>(this, static l => ref l.finalPart);
            }

            /// <summary>
            /// With an origin, copies it, replaces only the final part and passes CopyTrackerToken
            /// so the copy is tracked. Without one, emits a new node from the final part and
            /// Comments. An ArgumentNullException from that call is rethrown as the exception
            /// GetMissingMemberException builds from it.
            /// </summary>
            protected override OraPlSqlBulkExceptions BuildImpl()
            {
                if(Origin != null)
                    return Origin.Copy(
                        finalPart: this.finalPart.GetValue(),
                        trackerTokenSource: CopyTrackerToken);
                else
                    try
                    {
                        return OraEmit.Instance.PlSqlBulkExceptions(
                            finalPart.GetValue(),
                            comments: Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
            }
        }
    }
}
