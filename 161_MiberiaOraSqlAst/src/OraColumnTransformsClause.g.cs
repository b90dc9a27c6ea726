using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Atom: ColumnTransformsClause<br/>
    /// Kind: Compound<br/>
    /// Dag: false
    /// </summary>
    public class OraColumnTransformsClause: OraCompound, 
        IOraOpaqueFormat
    {
        public readonly SqlKeyword Column;
        public readonly OraKeyword Transforms;
        public readonly SqlPunctuator Lpar;
        public readonly Sequence<OraLoaderTransform, SqlComma> TransformDescription;
        public readonly SqlPunctuator Rpar;

        public const string NodeName = "ColumnTransformsClause";

        // Constructors

        [ExcludeFromCodeCoverage]
        internal OraColumnTransformsClause(SqlKeyword column, OraKeyword transforms, SqlPunctuator lpar, Sequence<OraLoaderTransform, SqlComma> transformDescription, SqlPunctuator rpar)
            : this(MemberValidation(column, transforms, lpar, transformDescription, rpar)? column: null, transforms, lpar, transformDescription, rpar, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword column, OraKeyword transforms, SqlPunctuator lpar, Sequence<OraLoaderTransform, SqlComma> transformDescription, SqlPunctuator rpar)
        {
            var invalidMember = 
                column == null ? nameof(Column)
                : transforms == null ? nameof(Transforms)
                : lpar == null ? nameof(Lpar)
                : transformDescription == null ? nameof(TransformDescription)
                : rpar == null ? nameof(Rpar)
                : default(string);
            if (invalidMember != null)
            {
                throw new ArgumentNullException(invalidMember, "OraColumnTransformsClause must not contain null members.");
            }
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected OraColumnTransformsClause(SqlKeyword column, OraKeyword transforms, SqlPunctuator lpar, Sequence<OraLoaderTransform, SqlComma> transformDescription, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            this.Column = column;
            this.Transforms = transforms;
            this.Lpar = lpar;
            this.TransformDescription = transformDescription;
            this.Rpar = rpar;
        }
        [ExcludeFromCodeCoverage]
        internal OraColumnTransformsClause(SqlKeyword column, OraKeyword transforms, SqlPunctuator lpar, Sequence<OraLoaderTransform, SqlComma> transformDescription, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(column, transforms, lpar, transformDescription, rpar)? column : null, transforms, lpar, transformDescription, rpar)
        {
        }
        [ExcludeFromCodeCoverage]
        protected OraColumnTransformsClause(ref LocationInfo locationInfo, SqlKeyword column, OraKeyword transforms, SqlPunctuator lpar, Sequence<OraLoaderTransform, SqlComma> transformDescription, SqlPunctuator rpar)
            : base(ref locationInfo, isError: false)
        {
            this.Column = column;
            this.Transforms = transforms;
            this.Lpar = lpar;
            this.TransformDescription = transformDescription;
            this.Rpar = rpar;
        }
        [ExcludeFromCodeCoverage]
        protected OraColumnTransformsClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal OraColumnTransformsClause(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal OraColumnTransformsClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected OraColumnTransformsClause(PlainAtom node)
            : base(node)
        {
        }

        // Meta members

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.ColumnTransformsClause;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
            case 0: return slot.Fill(this.Column);
            case 1: return slot.Fill(this.Transforms);
            case 2: return slot.Fill(this.Lpar);
            case 3: return this.TransformDescription.Fill(ref slot);
            case 4: return slot.Fill(this.Rpar);
            default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<OraColumnTransformsClause, OraColumnTransformsClause.Builder> Factory => factory ?? (factory = new NodeFactory());

        // Convenience create methods for a modified copy

        [ExcludeFromCodeCoverage]
        public OraColumnTransformsClause Copy(Sequence<OraLoaderTransform, SqlComma> transformDescription=null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateColumnTransformsClause(this.Column, this.Transforms, this.Lpar, transformDescription ?? this.TransformDescription, this.Rpar);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateColumnTransformsClause(
                ctx.Apply(this.Column), 
                ctx.Apply(this.Transforms), 
                ctx.Apply(this.Lpar), 
                ctx.Apply(this.TransformDescription), 
                ctx.Apply(this.Rpar));
        }


        // Factory class

        [ExcludeFromCodeCoverage]
        private class NodeFactory: Zenletia.Common.AST.Factory<OraColumnTransformsClause, OraColumnTransformsClause.Builder>
        {
            protected override OraColumnTransformsClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraColumnTransformsClause(ref location);
            }

            protected override OraColumnTransformsClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraColumnTransformsClause(text);
            }

            public override OraColumnTransformsClause.Builder CreateBuilder(OraColumnTransformsClause node)
            {
                return new OraColumnTransformsClause.Builder(node);
            }
        }
        // Serializer class

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraColumnTransformsClause>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(OraColumnTransformsClause node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Column);
                ctx.Write<OraKeyword>(node.Transforms);
                ctx.Write<SqlPunctuator>(node.Lpar);
                node.TransformDescription.Serialize(ctx);
                ctx.Write<SqlPunctuator>(node.Rpar);
            }

            protected override OraColumnTransformsClause CreateObject(SerializerContext ctx)
            {
                var builder = new OraColumnTransformsClause(
                    (SqlKeyword)ctx.Read(), 
                    (OraKeyword)ctx.Read(), 
                    (SqlPunctuator)ctx.Read(), 
                    Sequence<OraLoaderTransform, SqlComma>.Read(ctx), 
                    (SqlPunctuator)ctx.Read(), 
                    0);
                return builder;
            }
        }

        const long uniqueKey = 639276723778513326L;

        static NodeFactory factory;
        // Builder class

        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<OraColumnTransformsClause>
        {
            private Sequence<OraLoaderTransform, SqlComma> transformDescription;

            private SequenceBuilder<OraLoaderTransform, SqlComma> transformDescriptionBuilder;


            public Builder(OraColumnTransformsClause origin=null): base(origin)
            {
                if (origin != null)
                {
                    this.transformDescription = origin.TransformDescription;
                }
            }

            public override int TypeId => OraConstants.ColumnTransformsClause;

            public SequenceBuilder<OraLoaderTransform, SqlComma> TransformDescriptionBuilder => this.transformDescriptionBuilder ?? (this.transformDescriptionBuilder = this.CreateSequenceBuilder<OraLoaderTransform, SqlComma>(this.transformDescription));


            public Sequence<OraLoaderTransform, SqlComma> TransformDescription
            {
                get => this.transformDescription;
                set
                {
                    this.transformDescription = value;
                    this.SetModified();
                    this.transformDescriptionBuilder = null;
                }
            }

            protected override OraColumnTransformsClause BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.transformDescriptionBuilder?.Build() ?? this.transformDescription, trackerTokenSource: this.CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.ColumnTransformsClause(this.transformDescriptionBuilder?.Build() ?? this.transformDescription, this.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
