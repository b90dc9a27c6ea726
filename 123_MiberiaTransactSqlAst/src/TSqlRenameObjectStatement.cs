/*
 * Represents a parsed RENAME OBJECT statement as an immutable data-definition node. It has five
 * required members: the RENAME and OBJECT keywords, the old name, TO and the new name. Internal
 * constructors reject any null member before chaining to protected constructors that assign the
 * fields, while the error and raw-text constructors leave every member unset. GetSlot, the
 * Serializer and Replace visit the members in declaration order. Copy and the nested Builder
 * expose only the two names, so the keywords cannot be set through them.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common;

namespace Miberia.Transact.Sql.Ast
{
    //MD/GrammarElement
    [GrammarElement("RENAME OBJECT", true)]
    [Category("DDL", true)]
    public class TSqlRenameObjectStatement : SqlDataDefinitionLanguage,
        ITSqlAst,
        //Generic Interfaces
        ISqlReferencedElement
    {
        public readonly SqlKeyword Rename;
        public readonly SqlKeyword Object;
        public readonly SqlName OldName;
        public readonly SqlKeyword To;
        public readonly SqlName NewName;
        public const string NodeName = @"RenameObjectStatement";


        /// <summary>
        /// The referenced element is the object being renamed, so this returns its current name,
        /// OldName, and not NewName.
        /// </summary>
        public ISqlName GetName()
        {
            return OldName;
        }

        /// <summary>
        /// Validation happens inside the chained argument list, so a null member throws before
        /// construction. On success it returns true and rename is forwarded unchanged, with the
        /// trailing 0 picking the assigning constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlRenameObjectStatement(SqlKeyword rename, SqlKeyword object_, SqlName oldName, SqlKeyword to, SqlName newName)
            : this(MemberValidation(rename, object_, oldName, to, newName)
                  ? rename
                  : default,
                  object_, oldName, to, newName, 0)
        { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword rename, SqlKeyword object_, SqlName oldName, SqlKeyword to, SqlName newName)
        {
            // Members are checked in declaration order, and only the first null one is reported.
            // For example, with rename set and both object_ and oldName null, the exception names
            // Object.
            var nullMemberName =
                rename is null
                ? "Rename"
                : object_ is null
                ? "Object"
                : oldName is null
                ? "OldName"
                : to is null
                ? "To"
                : newName is null
                ? "NewName"
                : default;
            if (nullMemberName is not null)
                throw new System.ArgumentNullException(nullMemberName, $"{"TSqlRenameObjectStatement"} must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter exists only to separate this overload from the validating internal
        /// one. The Serializer calls it directly, so deserialized nodes are not null-checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlRenameObjectStatement(//Token Fields
            SqlKeyword rename, SqlKeyword object_, SqlName oldName, SqlKeyword to, SqlName newName, int __filler)
            : base(0)
        {
            // Reading the static InitToken ensures its initializer has run before any node of this
            // type is built.
            _ = InitToken;
            Rename = rename;
            Object = object_;
            OldName = oldName;
            To = to;
            NewName = newName;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlRenameObjectStatement(SqlKeyword rename, SqlKeyword object_, SqlName oldName, SqlKeyword to, SqlName newName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(rename, object_, oldName, to, newName)
                  ? rename
                  : default,
                  object_, oldName, to, newName)
        { }

        [ExcludeFromCodeCoverage]
        protected TSqlRenameObjectStatement(ref LocationInfo locationInfo, //Token Fields
            SqlKeyword rename, SqlKeyword object_, SqlName oldName, SqlKeyword to, SqlName newName)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Rename = rename;
            Object = object_;
            OldName = oldName;
            To = to;
            NewName = newName;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlRenameObjectStatement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlRenameObjectStatement(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node at a source location, with all five members left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlRenameObjectStatement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlRenameObjectStatement(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.RenameObjectStatement;

        /// <summary>
        /// Indexes 0 to 4 map to the members in declaration order and must agree with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
            case 0:
                return slot.Fill(Rename);
            case 1:
                return slot.Fill(Object);
            case 2:
                return slot.Fill(OldName);
            case 3:
                return slot.Fill(To);
            case 4:
                return slot.Fill(NewName);
            default: throw new System.ArgumentException("Index out of bounds");
            };
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlRenameObjectStatement, TSqlRenameObjectStatement.Builder> Factory => factory ?? (factory = new NodeFactory());
        
        /// <summary>
        /// A null argument keeps the current name, so a name cannot be cleared through Copy.
        /// Rename, Object and To are always taken from this node. For example, Copy(newName: n)
        /// keeps OldName and replaces only NewName.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlRenameObjectStatement Copy(
            SqlName oldName = null,
            SqlName newName = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TSqlEmit.Instance.CreateRenameObjectStatement(Rename, Object, oldName ?? this.OldName, To, newName ?? this.NewName);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each of the five members goes through ctx.Apply in slot order, and a new node is
            // emitted from the results.
            return TSqlEmit.Instance.CreateRenameObjectStatement(ctx.Apply(this.Rename), ctx.Apply(this.Object), ctx.Apply(this.OldName), ctx.Apply(this.To), ctx.Apply(this.NewName));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TSqlLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TSqlRenameObjectStatement, Builder>
        {
            protected override TSqlRenameObjectStatement CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlRenameObjectStatement(ref location);
            }

            protected override TSqlRenameObjectStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlRenameObjectStatement(text);
            }

            public override Builder CreateBuilder(TSqlRenameObjectStatement node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal sealed class Serializer : CompoundSerializer<TSqlRenameObjectStatement>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(
                TSqlRenameObjectStatement node,
                SerializerContext ctx)
            {
                // The five members are written in member order, and CreateObject reads them back
                // in exactly this order and casts each one, so the two lists must change together.
                ctx.Write(node.Rename);
                ctx.Write(node.Object);
                ctx.Write(node.OldName);
                ctx.Write(node.To);
                ctx.Write(node.NewName);
            }

            protected override TSqlRenameObjectStatement CreateObject(SerializerContext ctx)
            {
                return new TSqlRenameObjectStatement(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlRenameObjectStatement>
        {
            /// <summary>
            /// Both names are loaded from the origin. With no origin they stay unset until they are
            /// assigned or given builders.
            /// </summary>
            public Builder(TSqlRenameObjectStatement origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    oldName.Value = origin.OldName;
                    newName.Value = origin.NewName;
                }
            }
            public override int TypeId => TSqlConstants.RenameObjectStatement;

            /// <summary>
            /// Can be filled with a value through the OldName property or with a nested builder
            /// through SetOldNameBuilder; BuildImpl reads it with GetValue.
            /// </summary>
            Member<SqlName> oldName;
            public SqlName OldName
            {
                get => oldName.Value;
                // Null is rejected here, so an unset name can only come from never assigning one.
                set => oldName.SetValue(value ??
                    throw new System.ArgumentNullException("value", "OldName value can't be null."), this);
            }
            /// <summary>
            /// Gets a builder for the old name from the given factory, working on this member by
            /// reference.
            /// </summary>
            public TBuilder GetOldNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.oldName);
            }
            public void SetOldNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.oldName.SetBuilder(builder, this);
            }
            /// <summary>
            /// Returns a proxy that reaches the oldName member through a by-ref accessor, so
            /// changes made through it land in this builder's field.
            /// </summary>
            public MemberProxy<SqlName> GetOldNameSlot()
            {
                return CreateMemberProxy(this, static (Builder builder) => ref builder.oldName);
            }

            /// <summary>
            /// Same arrangement as oldName, for the target name.
            /// </summary>
            Member<SqlName> newName;
            public SqlName NewName
            {
                get => newName.Value;
                set => newName.SetValue(value ??
                    throw new System.ArgumentNullException("value", "NewName value can't be null."), this);
            }
            public TBuilder GetNewNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.newName);
            }
            public void SetNewNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.newName.SetBuilder(builder, this);
            }
            public MemberProxy<SqlName> GetNewNameSlot()
            {
                return CreateMemberProxy(this, static (Builder builder) => ref builder.newName);
            }

            /// <summary>
            /// With an origin, the current names go to Copy along with the copy tracker token.
            /// Otherwise, TSqlEmit builds a new statement from the two names and the collected
            /// Comments, and an ArgumentNullException from an unset name is turned into the
            /// builder's missing-member exception.
            /// </summary>
            protected override TSqlRenameObjectStatement BuildImpl()
            {
                if (Origin is not null)
                    return Origin.Copy(this.oldName.GetValue(), 
                    this.newName.GetValue(), CopyTrackerToken);
                try
                {
                    return TSqlEmit.Instance.RenameObjectStatement(oldName.GetValue(), 
                        newName.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

        static readonly Nil InitToken = TSqlLanguageServices.InitToken;
        const long uniqueKey = 639276723842551391L;
    }
}
