using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    using Miberia.AnsiSql.AST;
    using Miberia.Assessment.AssessmentMode;
#pragma warning disable 1591 // ignore missing documentation warnings

    public class OraXMLTypeVirtualColumns : OraCompound
    {
        public readonly OraKeyword Virtual;
        public readonly SqlKeyword Columns;
        public readonly SqlPunctuator Lpar;
        public readonly Sequence<OraColumnAsExpr, SqlComma> SequenceOfColumAsExpr;
        public readonly SqlPunctuator Rpar;

        public const string NodeName = "XMLTypeVirtualColumns";
        static NodeFactory factory;
        private const long uniqueKey = 639276723778711778L;

        [ExcludeFromCodeCoverage]
        internal OraXMLTypeVirtualColumns(OraKeyword @virtual, SqlKeyword columns, SqlPunctuator lpar, Sequence<OraColumnAsExpr, SqlComma> sequenceOfColumAsExpr, SqlPunctuator rpar) : this(MemberValidation(@virtual, columns, lpar, sequenceOfColumAsExpr, rpar)? @virtual : default(OraKeyword), columns, lpar, sequenceOfColumAsExpr, rpar, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword @virtual, SqlKeyword columns, SqlPunctuator lpar, Sequence<OraColumnAsExpr, SqlComma> sequenceOfColumAsExpr, SqlPunctuator rpar)
        {
            string memberName = ((object)@virtual) == null ? "Virtual" : ((object)columns) == null ? "Columns" : ((object)lpar) == null ? "Lpar" : ((object)sequenceOfColumAsExpr) == null ? "SequenceOfColumAsExpr" : ((object)rpar) == null ? "Rpar" : null;
            if (memberName != null)
            {
                throw new System.ArgumentNullException(memberName, $"{nameof(OraXMLTypeVirtualColumns)} must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected OraXMLTypeVirtualColumns(OraKeyword @virtual, SqlKeyword columns, SqlPunctuator lpar, Sequence<OraColumnAsExpr, SqlComma> sequenceOfColumAsExpr, SqlPunctuator rpar, int __filler) : base(0) 
        {
            this.Virtual = @virtual;
            this.Columns = columns;
            this.Lpar = lpar;
            this.SequenceOfColumAsExpr = sequenceOfColumAsExpr;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        internal OraXMLTypeVirtualColumns(OraKeyword @virtual, SqlKeyword columns, SqlPunctuator lpar, Sequence<OraColumnAsExpr, SqlComma> sequenceOfColumAsExpr, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@virtual, columns, lpar, sequenceOfColumAsExpr, rpar)? @virtual : default(OraKeyword), columns, lpar, sequenceOfColumAsExpr, rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraXMLTypeVirtualColumns (ref LocationInfo locationInfo, OraKeyword @virtual, SqlKeyword columns, SqlPunctuator lpar, Sequence<OraColumnAsExpr, SqlComma> sequenceOfColumAsExpr, SqlPunctuator rpar) : base(ref locationInfo, false)
        {
            this.Virtual = @virtual;
            this.Columns = columns;
            this.Lpar = lpar;
            this.SequenceOfColumAsExpr = sequenceOfColumAsExpr;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected OraXMLTypeVirtualColumns (ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal OraXMLTypeVirtualColumns(Sequence<PlainAtom> text): base(text) {}

        [ExcludeFromCodeCoverage]
        protected internal OraXMLTypeVirtualColumns(ref LocationInfo locationInfo): base(ref locationInfo, true) {}

        [ExcludeFromCodeCoverage]
        protected OraXMLTypeVirtualColumns(PlainAtom node) : base(node) {}

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.XMLTypeVirtualColumns; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return slot.Fill(this.Virtual);
                case 1:
                    return slot.Fill(this.Columns);
                case 2:
                    return slot.Fill(this.Lpar);
                case 3:
                    return this.SequenceOfColumAsExpr.Fill(ref slot);
                case 4:
                    return slot.Fill(this.Rpar);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }

        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }

        [ExcludeFromCodeCoverage]
        public static Factory<OraXMLTypeVirtualColumns, Builder> Factory { get { return factory ?? ( factory = new NodeFactory() ); } }

        [ExcludeFromCodeCoverage]
        public OraXMLTypeVirtualColumns Copy(Sequence<OraColumnAsExpr, SqlComma> sequenceOfColumAsExpr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateXMLTypeVirtualColumns(this.Virtual, this.Columns, this.Lpar, sequenceOfColumAsExpr ?? this.SequenceOfColumAsExpr, this.Rpar);
            base.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateXMLTypeVirtualColumns(ctx.Apply<OraKeyword>(this.Virtual), ctx.Apply<SqlKeyword>(this.Columns), ctx.Apply<SqlPunctuator>(this.Lpar), ctx.Apply<OraColumnAsExpr, SqlComma>(this.SequenceOfColumAsExpr), ctx.Apply<SqlPunctuator>(this.Rpar));
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraXMLTypeVirtualColumns, Builder>
        {
            protected override OraXMLTypeVirtualColumns CreateErrorNode(ref LocationInfo location)
            {
                return new OraXMLTypeVirtualColumns(ref location);
            }

            protected override OraXMLTypeVirtualColumns CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraXMLTypeVirtualColumns(text);
            }

            public override Builder CreateBuilder(OraXMLTypeVirtualColumns node)
            {
                return new Builder(node);
            }        
        }

        
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<OraXMLTypeVirtualColumns>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraXMLTypeVirtualColumns node, SerializerContext ctx)
            {
                ctx.Write<OraKeyword>(node.Virtual);
                ctx.Write<SqlKeyword>(node.Columns);
                ctx.Write<SqlPunctuator>(node.Lpar);
                SequenceExt.Serialize<OraColumnAsExpr, SqlComma>(node.SequenceOfColumAsExpr, ctx);
                ctx.Write<SqlPunctuator>(node.Rpar);
            }

            protected override OraXMLTypeVirtualColumns CreateObject(SerializerContext ctx)
            {
                return new OraXMLTypeVirtualColumns((OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<OraColumnAsExpr, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraXMLTypeVirtualColumns>
        {
            Sequence<OraColumnAsExpr, SqlComma> sequenceOfColumAsExpr;

            public Builder (OraXMLTypeVirtualColumns origin = null) : base(origin)
            {
                if((object)origin != null)
                {
                    this.sequenceOfColumAsExpr = origin.SequenceOfColumAsExpr;
                }
            }

            public override int TypeId { get { return OraConstants.XMLTypeVirtualColumns; } }

            SequenceBuilder<OraColumnAsExpr, SqlComma> sequenceOfColumAsExprBuilder;
            public SequenceBuilder<OraColumnAsExpr, SqlComma> SequenceOfColumAsExprBuilder {
                get { return sequenceOfColumAsExprBuilder ?? (sequenceOfColumAsExprBuilder = base.CreateSequenceBuilder<OraColumnAsExpr, SqlComma>(sequenceOfColumAsExpr)); }
            }
            
            public Sequence<OraColumnAsExpr, SqlComma> SequenceOfColumAsExpr {
                get { return this.sequenceOfColumAsExpr; }
                set {
                    this.sequenceOfColumAsExpr = value;
                    base.SetModified();
                    sequenceOfColumAsExprBuilder = null;
                }
            }

            protected override OraXMLTypeVirtualColumns BuildImpl()
            {
                if(this.Origin != null)
                {
                    return this.Origin.Copy(sequenceOfColumAsExprBuilder?.Build() ?? this.sequenceOfColumAsExpr, this.CopyTrackerToken);
                }

                try
                {
                    return OraEmit.Instance.XMLTypeVirtualColumns(sequenceOfColumAsExprBuilder?.Build() ?? this.sequenceOfColumAsExpr, this.Comments);
                }
                catch(System.ArgumentNullException ex)
                {
                    throw base.GetMissingMemberException(ex);
                }
            }
        }
    }

#pragma warning restore 1591
}
