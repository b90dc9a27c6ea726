/*
 * Holds a clause made of two keywords, a parenthesised name and a parameters node as an immutable
 * syntax-tree node with six children in readonly fields, kept in source order. Validating
 * constructors reject any null child before handing off to the assigning constructors, while the
 * error constructors build placeholder nodes whose children stay null. GetSlot and SlotCount
 * expose the children by index, and Copy and Replace produce new nodes through OraEmit.Instance.
 * The nested Serializer writes and reads the children in one fixed order, and the nested Builder
 * edits only LobItem and Params.
 */
namespace Miberia.Ora.Sql.Ast
{
    public class OraModifyLOBStorageClause : OraColumnClauses
    {
        /// <summary>
        /// Children in source order; GetSlot, WriteChildren and CreateObject all rely on this same
        /// order, so a new member has to be added consistently in all three places.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Modify;
        public readonly OraKeyword Lob;
        public readonly Miberia.AnsiSql.AST.SqlPunctuator Lpar;
        public readonly Miberia.AnsiSql.AST.SqlName LobItem;
        public readonly Miberia.AnsiSql.AST.SqlPunctuator Rpar;
        public readonly OraModifyLOBParameters Params;
        public const string NodeName = "ModifyLOBStorageClause";
        /// <summary>
        /// Filled by the Factory property on first access and then reused by every later call.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key to tie stored data to this class; it differs from the key
        /// used by OraModifyLobParametersItem.
        /// </summary>
        private const long uniqueKey = 639276723778265435L;

        /// <summary>
        /// The check runs inside the chained call's first argument. MemberValidation either throws
        /// or returns true, so modify passes through unchanged and no field is set on failure. The
        /// trailing 0 selects the unchecked overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraModifyLOBStorageClause(Miberia.AnsiSql.AST.SqlKeyword modify, OraKeyword lob, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlName lobItem, Miberia.AnsiSql.AST.SqlPunctuator rpar, OraModifyLOBParameters @params) :
            this(modify = MemberValidation(modify, lob, lpar, lobItem, rpar, @params) ? modify : null, lob, lpar, lobItem, rpar, @params, 0)
        {
        }
        /// <summary>
        /// Members are checked in declaration order, and only the first null one is named; for
        /// example, if both lpar and params are null, the exception's parameter name is "Lpar". The
        /// true result exists only so the call can sit inside a conditional expression.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword modify, OraKeyword lob, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlName lobItem, Miberia.AnsiSql.AST.SqlPunctuator rpar, OraModifyLOBParameters @params)
        {
            string name = modify == null ? "Modify" : lob == null ? "Lob" : lpar == null ? "Lpar" : lobItem == null ? "LobItem" : rpar == null ? "Rpar" : @params == null ? "Params" : null;
            if (name != null)
            {
                throw new System.ArgumentNullException(name, "OraModifyLOBStorageClause must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Assigns without checking; the unused __filler argument only separates this signature
        /// from the validating one. The deserializer calls this constructor directly, so restored
        /// nodes skip the null check.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraModifyLOBStorageClause(Miberia.AnsiSql.AST.SqlKeyword modify, OraKeyword lob, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlName lobItem, Miberia.AnsiSql.AST.SqlPunctuator rpar, OraModifyLOBParameters @params, int __filler) : base(0)
        {
            this.Modify = modify;
            this.Lob = lob;
            this.Lpar = lpar;
            this.LobItem = lobItem;
            this.Rpar = rpar;
            this.Params = @params;
        }
        /// <summary>
        /// Uses the same validation as the constructor without a location, then forwards the
        /// location to the assigning overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraModifyLOBStorageClause(Miberia.AnsiSql.AST.SqlKeyword modify, OraKeyword lob, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlName lobItem, Miberia.AnsiSql.AST.SqlPunctuator rpar, OraModifyLOBParameters @params, ref Zenletia.Common.AST.LocationInfo locationInfo) :
            this(ref locationInfo, modify = MemberValidation(modify, lob, lpar, lobItem, rpar, @params) ? modify : null, lob, lpar, lobItem, rpar, @params)
        {
        }
        /// <summary>
        /// Passes false as the error flag to the base, so the node is built as a normal node at the
        /// given location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraModifyLOBStorageClause(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword modify, OraKeyword lob, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlName lobItem, Miberia.AnsiSql.AST.SqlPunctuator rpar, OraModifyLOBParameters @params) : base(ref locationInfo, false)
        {
            this.Modify = modify;
            this.Lob = lob;
            this.Lpar = lpar;
            this.LobItem = lobItem;
            this.Rpar = rpar;
            this.Params = @params;
        }
        //-------------------------------------
        //           ERROR NODES
        //-------------------------------------
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraModifyLOBStorageClause(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Error node built from raw atoms; none of the six child fields is assigned, so all of
        /// them stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraModifyLOBStorageClause(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) :
            
                base(text)
        {
        }
        /// <summary>
        /// Error node known only by its position; it passes true as the error flag, like the
        /// (location, isError) overload does with isError true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraModifyLOBStorageClause(ref Zenletia.Common.AST.LocationInfo locationInfo) :
                base(ref locationInfo, true)
        {
        }
        /// <summary>
        /// Wraps a single atom through the base; the child fields again stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraModifyLOBStorageClause(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }
        /// <summary>
        /// Returns the same constant as Builder.TypeId.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.ModifyLOBStorageClause;
            }
        }
        /// <summary>
        /// Maps each slot index to a child in field order, from 0 for Modify to 5 for Params. Any
        /// other index throws, so SlotCount has to stay 6 while this switch has six cases.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Modify);
                case 1:
                    return slot.Fill(this.Lob);
                case 2:
                    return slot.Fill(this.Lpar);
                case 3:
                    return slot.Fill(this.LobItem);
                case 4:
                    return slot.Fill(this.Rpar);
                case 5:
                    return slot.Fill(this.Params);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 6;
            }
        }

        /// <summary>
        /// Lazily created factory that makes error nodes and builders for this type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<OraModifyLOBStorageClause, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Only LobItem and Params can be replaced; both keywords and both punctuators are always
        /// taken from this node. A null argument means "keep the current child", so Copy cannot
        /// clear a member. TrackCopy records the new node against this one, using the optional
        /// token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraModifyLOBStorageClause Copy(Miberia.AnsiSql.AST.SqlName lobItem = null, OraModifyLOBParameters @params = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var ret = OraEmit.Instance.CreateModifyLOBStorageClause(this.Modify, this.Lob, this.Lpar, lobItem ?? this.LobItem, this.Rpar, @params ?? this.Params);
            this.TrackCopy(ret, trackerTokenSource);
            return ret;
        }
        /// <summary>
        /// Runs the replacer context over all six children, tokens included, and rebuilds the node
        /// from the results through OraEmit.Instance.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateModifyLOBStorageClause(ctx.Apply(this.Modify), ctx.Apply(this.Lob), ctx.Apply(this.Lpar), ctx.Apply(this.LobItem), ctx.Apply(this.Rpar), ctx.Apply(this.Params));
        }
        /// <summary>
        /// Gives the shared factory base its error-node constructors and a way to create builders.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<OraModifyLOBStorageClause, Builder>
        {
            
            protected override OraModifyLOBStorageClause CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new OraModifyLOBStorageClause(ref location);
            }

            
            protected override OraModifyLOBStorageClause CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new OraModifyLOBStorageClause(text);
            }

            
            public override Builder CreateBuilder(OraModifyLOBStorageClause node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Exported as a serializer delegate so that composition can discover it; Key links stored
        /// data to this class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraModifyLOBStorageClause>
        {
            
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes the six children in field order. CreateObject reads them back in exactly this
            /// order, so the two lists must change together.
            /// </summary>
            protected override void WriteChildren(OraModifyLOBStorageClause node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<Miberia.AnsiSql.AST.SqlKeyword>(node.Modify);
                ctx.Write<OraKeyword>(node.Lob);
                ctx.Write<Miberia.AnsiSql.AST.SqlPunctuator>(node.Lpar);
                ctx.Write<Miberia.AnsiSql.AST.SqlName>(node.LobItem);
                ctx.Write<Miberia.AnsiSql.AST.SqlPunctuator>(node.Rpar);
                ctx.Write<OraModifyLOBParameters>(node.Params);
            }
            
            /// <summary>
            /// Casts each value it reads to the expected child type and calls the filler
            /// constructor, so deserialized children get no null validation.
            /// </summary>
            protected override OraModifyLOBStorageClause CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new OraModifyLOBStorageClause(
                                (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                                (OraKeyword)ctx.Read(),
                                (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(),
                                (Miberia.AnsiSql.AST.SqlName)ctx.Read(),
                                (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(),
                                (OraModifyLOBParameters)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Holds only two members, LobItem and Params. The keyword and punctuator tokens are not
        /// stored here; they come from Origin through Copy, or are left to OraEmit.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraModifyLOBStorageClause>
        {
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> lobItem;
            private Zenletia.Common.AST.BaseBuilder.Member<OraModifyLOBParameters> @params;
            /// <summary>
            /// When built from an existing node, it copies both members in, so an unchanged builder
            /// rebuilds with the same children.
            /// </summary>
            public Builder(OraModifyLOBStorageClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.lobItem.Value = origin.LobItem;
                    this.@params.Value = origin.Params;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return OraConstants.ModifyLOBStorageClause;
                }
            }

            
            /// <summary>
            /// The setter rejects null with an ArgumentNullException named "value".
            /// </summary>
            public Miberia.AnsiSql.AST.SqlName LobItem
            {
                get
                {
                    return this.lobItem.Value;
                }
                set
                {
                    this.lobItem.SetValue(value ?? throw new System.ArgumentNullException("value", "LobItem value can't be null."), this);
                }
            }
            /// <summary>
            /// Hands the lobItem member by reference to the base GetBuilder, so any builder that
            /// call attaches is stored in this builder's own field.
            /// </summary>
            public TBuilder GetLobItemBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode: Miberia.AnsiSql.AST.SqlName where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref this.lobItem);
            }
            public void SetLobItemBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode: Miberia.AnsiSql.AST.SqlName
            {
                this.lobItem.SetBuilder(builder, this);
            }
            /// <summary>
            /// The ref-returning lambda binds the proxy to the lobItem field itself, so reads and
            /// writes through the proxy reach this builder's member.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlName> GetLobItemSlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlName>(this, (Builder builder) => ref builder.lobItem);
            }
            public OraModifyLOBParameters Params
            {
                get
                {
                    return this.@params.Value;
                }
                set
                {
                    this.@params.SetValue(value ?? throw new System.ArgumentNullException("value", "Params value can't be null."), this);
                }
            }
            public TBuilder GetParamsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode: OraModifyLOBParameters where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder<OraModifyLOBParameters, TNode, TBuilder>(factory, ref this.@params);
            }
            /// <summary>
            /// Convenience overload that supplies OraModifyLOBParameters.Factory and its Builder
            /// type.
            /// </summary>
            public OraModifyLOBParameters.Builder GetParamsBuilder()
            {
                return this.GetParamsBuilder<OraModifyLOBParameters, OraModifyLOBParameters.Builder>(OraModifyLOBParameters.Factory);
            }
            public void SetParamsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode: OraModifyLOBParameters
            {
                this.@params.SetBuilder(builder, this);
            }
            public Zenletia.Common.AST.MemberProxy<OraModifyLOBParameters> GetParamsSlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, OraModifyLOBParameters>(this, (Builder builder) => ref builder.@params);
            }
            /// <summary>
            /// An attached Params builder takes precedence: Builder?.Build() runs first, and the
            /// stored value is used only when no builder is attached. With an Origin the result is
            /// a Copy, where a null member falls back to the origin's child. Only the path without
            /// an Origin turns an ArgumentNullException into the builder's missing-member
            /// exception.
            /// </summary>
            protected override OraModifyLOBStorageClause BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.lobItem.GetValue(), this.@params.Builder?.Build() ?? this.@params.Value, this.CopyTrackerToken);
                }
                try
                {
                    // Passes only the two editable members and Comments; the remaining tokens are
                    // left to OraEmit.
                    return OraEmit.Instance.ModifyLOBStorageClause(this.lobItem.GetValue(), this.@params.Builder?.Build() ?? this.@params.Value, this.Comments);
                }
                
                catch (System.ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
