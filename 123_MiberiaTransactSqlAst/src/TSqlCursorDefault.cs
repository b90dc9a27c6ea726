/*
 * Represents a parsed CURSOR_DEFAULT option as an immutable syntax node with two children: the
 * CURSOR_DEFAULT keyword and the scope keyword that follows it. The internal constructors first
 * reject a null child and then chain to protected constructors that store both fields. The
 * remaining constructors produce childless error nodes for the nested factory. GetSlot, SlotCount
 * and the nested Serializer all use the same two-child order. The nested Builder changes only the
 * scope keyword: it copies an origin node when there is one, or otherwise asks TSqlEmit to emit a
 * new node.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql;

namespace Miberia.Transact.Sql.Ast
{
    /// CURSOR_DEFAULT {LOCAL | GLOBAL}
    /// CursorDefault = "CURSOR_DEFAULT", SqlScopeOptionKeyword [ Comments ]
    public class TSqlCursorDefault : TSqlCompound, ITSqlOptionSpec
    {
        public const string NodeName = "CursorDefault";
        /// <summary>
        /// Both children are readonly; Copy, Replace and the Builder each return a new node instead
        /// of changing this one.
        /// </summary>
        public readonly TSqlKeyword Cursor_Default;
        public readonly SqlScopeOptionKeyword Keyword;
        /// <remarks/>
        [DebuggerStepThrough][ExcludeFromCodeCoverage]
        internal TSqlCursorDefault(TSqlKeyword cursor_Default, SqlScopeOptionKeyword keyword) : this(MemberValidation(cursor_Default, keyword) ? cursor_Default : null, keyword, 0)
        {
        }

        /// <remarks/>
        [DebuggerStepThrough][ExcludeFromCodeCoverage]
        static bool MemberValidation(TSqlKeyword cursor_Default, SqlScopeOptionKeyword keyword)
        {
            // The first null child wins: with both arguments null, the exception names
            // Cursor_Default.
            string paramName = cursor_Default == null ? "Cursor_Default" : (keyword == null ? "Keyword" : null);
            if (paramName != null) throw new System.ArgumentNullException(paramName, "TSqlCursorDefault must not contain null members.");
            // The true result only lets the check run inside the constructor initializer's
            // conditional; any failure has already thrown.
            return true;
        }

        /// <remarks/>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected TSqlCursorDefault(TSqlKeyword cursor_Default, SqlScopeOptionKeyword keyword, int __filler) : base(0)
        {
            // This overload skips validation, and its int __filler argument only distinguishes it
            // from the validating overload; the Serializer uses it directly when reading.
            Cursor_Default = cursor_Default;
            Keyword = keyword;
        }

        /// <remarks/>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        internal TSqlCursorDefault(TSqlKeyword cursor_Default, SqlScopeOptionKeyword keyword, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(cursor_Default, keyword) ? cursor_Default : null, keyword
        )
        {
        }

        /// <remarks/>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected TSqlCursorDefault(ref LocationInfo locationInfo, TSqlKeyword cursor_Default, SqlScopeOptionKeyword keyword) : base(ref locationInfo, false)
        {
            // Stores the children for the location-carrying path; false tells the base this is not
            // an error node.
            Cursor_Default = cursor_Default;
            Keyword = keyword;
        }

        /// <remarks/>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected TSqlCursorDefault(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <remarks/>
        [DebuggerStepThrough()]
        [ExcludeFromCodeCoverage]
        protected internal TSqlCursorDefault(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <remarks/>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected internal TSqlCursorDefault(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <remarks/>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected TSqlCursorDefault(PlainAtom node) : base(node)
        {
        }

        /// <remarks/>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            [DebuggerStepThrough()]
            get
            {
                // Builder.TypeId returns the same constant.
                return TSqlConstants.CursorDefault;
            }
        }

        /// <remarks/>
        [DebuggerStepThrough()]
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is Cursor_Default and 1 is Keyword, in source order; index 2 or a negative
            // index throws, so this must stay in step with SlotCount.
            switch (index)
            {
                case 0:
                    return slot.Fill(Cursor_Default);
                case 1:
                    return slot.Fill(Keyword);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <remarks/>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            [DebuggerStepThrough()]
            get
            {
                // Must match the two indexes GetSlot accepts.
                return 2;
            }
        }

        /// <remarks/>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TSqlCursorDefault, TSqlCursorDefault.Builder>
        {
            /// <remarks/>
            [DebuggerStepThrough][ExcludeFromCodeCoverage]
            protected override TSqlCursorDefault CreateErrorNode(ref LocationInfo location)
            {
                // Error nodes are built by constructors that assign no children, so both fields
                // stay null.
                return new TSqlCursorDefault(ref location);
            }

            /// <remarks/>
            [DebuggerStepThrough][ExcludeFromCodeCoverage]
            protected override TSqlCursorDefault CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlCursorDefault(text);
            }

            /// <remarks/>
            [DebuggerStepThrough()]
            public override Builder CreateBuilder(TSqlCursorDefault node)
            {
                // A builder created from a node copies that node when built.
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlCursorDefault, TSqlCursorDefault.Builder> Factory
        {
            [DebuggerStepThrough]
            get
            {
                // Built once on first access and reused through the static factory field.
                return TSqlCursorDefault.factory ?? (TSqlCursorDefault.factory = new NodeFactory());
            }
        }

        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        public TSqlCursorDefault Copy(SqlScopeOptionKeyword keyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null keyword keeps the current scope keyword, and Cursor_Default is always reused;
            // for example, Copy(k) returns a node whose children are Cursor_Default and k.
            TSqlCursorDefault result = TSqlEmit.Instance.CreateCursorDefault(Cursor_Default, keyword == null ? this.Keyword : keyword);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children pass through ctx.Apply and a fresh node is emitted from the results,
            // leaving this node untouched.
            return TSqlEmit.Instance.CreateCursorDefault(ctx.Apply<TSqlKeyword>(Cursor_Default), ctx.Apply<SqlScopeOptionKeyword>(Keyword));
        }

        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlCursorDefault>
        {
            public override long Key
            {
                [DebuggerStepThrough]
                [ExcludeFromCodeCoverage]
                get
                {
                    // Returns the constant declared at the end of the class.
                    return uniqueKey;
                }
            }

            [DebuggerStepThrough]
            [ExcludeFromCodeCoverage]
            protected override void WriteChildren(TSqlCursorDefault node, SerializerContext ctx)
            {
                // This order, Cursor_Default then Keyword, has to be mirrored by the reads in
                // CreateObject.
                ctx.Write<TSqlKeyword>(node.Cursor_Default);
                ctx.Write<SqlScopeOptionKeyword>(node.Keyword);
            }

            [DebuggerStepThrough]
            [ExcludeFromCodeCoverage]
            protected override TSqlCursorDefault CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the first read becomes Cursor_Default
                // and the second becomes Keyword.
                return new TSqlCursorDefault((TSqlKeyword)ctx.Read(), (SqlScopeOptionKeyword)ctx.Read(), 0);
            }
        }

        /// <remarks/>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlCursorDefault>
        {
            /// <remarks/>
            [DebuggerStepThrough()]
            public Builder(TSqlCursorDefault origin = null) : base(origin)
            {
                // With no origin the keyword starts null and must be assigned before Build.
                if (origin != null)
                {
                    this.keyword = origin.Keyword;
                }
            }

            /// <remarks/>
            public override int TypeId
            {
                [DebuggerStepThrough]
                get
                {
                    return TSqlConstants.CursorDefault;
                }
            }

            /// <remarks/>
            public SqlScopeOptionKeyword Keyword
            {
                get
                {
                    return this.keyword;
                }
                set
                {
                    // Null is accepted when there is an origin, since a null keyword then makes
                    // Copy keep the origin's value; without an origin it would leave nothing to
                    // emit from.
                    if (this.Origin == null && value == null) throw new ArgumentNullException("value", "Keyword value can't be null.");
                    this.keyword = value;
                    this.SetModified();
                }
            }

            /// <remarks/>
            [DebuggerStepThrough]
            protected override TSqlCursorDefault BuildImpl()
            {
                // Casting to object makes this a plain reference test, not a call to any
                // overloaded operator.
                if ((object)this.Origin != null)
                {
                    // An existing node is copied, reusing its Cursor_Default child and passing the
                    // builder's copy tracker token.
                    return this.Origin.Copy(this.keyword, this.CopyTrackerToken);
                }
                else
                    try
                    {
                        // A new node is emitted from the scope keyword and the builder's comments
                        // only.
                        return TSqlEmit.Instance.CursorDefault(this.keyword, this.Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        // An ArgumentNullException from the emitter becomes the builder's
                        // missing-member exception.
                        throw this.GetMissingMemberException(e);
                    }
            }

            /// <remarks/>
            SqlScopeOptionKeyword keyword;
        }

        /// <summary>
        /// Serves as the Serializer's Key.
        /// </summary>
        const long uniqueKey = 639276723841941458L;
    }
}
