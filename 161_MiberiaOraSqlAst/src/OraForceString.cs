/*
 * Models a FORCE rollback option as an immutable syntax node holding a keyword followed by a
 * string literal, and exposes it through the rollback-option interface. Its constructors,
 * serializer, factory, Copy/Replace and Builder follow the usual compound-node pattern: validating
 * constructors reject null members, the serializer writes and reads the keyword then the literal,
 * and the Builder edits only the literal. Every constructor reads the static InitToken field so
 * that the language-services initialization it depends on has happened before an instance exists.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Represents a FORCE string rollback option
    /// </summary>
    public class OraForceString : SqlCompound, ISqlRollbackOption
    {
        public readonly SqlKeyword Force;
        public readonly SqlLiteral String;

        public const string NodeName = "ForceString";

        #region Construction

		[ExcludeFromCodeCoverage]
        internal OraForceString(SqlKeyword force,SqlLiteral @string) : this(MemberValidation(force, @string) ? force : null,@string, 0) { }

		[ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword force, SqlLiteral @string)
        {
            // Force is checked before String, so when both are null only "Force" is named in the
            // exception.
            string memberNullName = force == null ? "Force" : @string == null ? "String" : null;
            if (memberNullName != null)
            {
                throw new System.ArgumentNullException(memberNullName, "OraForceString must not contain null members.");
            }
            return true;
        }

		[ExcludeFromCodeCoverage]
        protected OraForceString(SqlKeyword force, SqlLiteral @string, int __filler) : base(0)
        {
            // Reading the static field here guarantees that its initializer, which reads
            // OraLanguageServices.InitToken, has run before the node is built. The discard keeps
            // the read without storing anything.
            _ = InitToken;
            this.Force = force;
            this.String = @string;
        }

		[ExcludeFromCodeCoverage]
        internal OraForceString(SqlKeyword force,SqlLiteral @string, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(force, @string) ? force : null, @string) { }

		[ExcludeFromCodeCoverage]
        protected OraForceString(ref LocationInfo locationInfo, SqlKeyword force,SqlLiteral @string) : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Force = force;
            this.String = @string;
        }

		[ExcludeFromCodeCoverage]
        protected OraForceString(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

		[ExcludeFromCodeCoverage]
        protected internal OraForceString(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

		[ExcludeFromCodeCoverage]
        protected internal OraForceString(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

		[ExcludeFromCodeCoverage]
        protected OraForceString(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        #endregion

        #region Members and Slots

		[ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.ForceString; }
        }

		[ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Force);
                case 1: return slot.Fill(String);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

		[ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must stay equal to the two cases in GetSlot.
            get { return 2; }
        }

        #endregion
        #region Factory

		[ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraForceString>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraForceString node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Force);
                ctx.Write(node.String);
            }

            protected override OraForceString CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
				// The read order mirrors WriteChildren, keyword first and then literal. Each cast
				// fails if stored data holds a different node type.
				SqlKeyword force = (SqlKeyword)ctx.Read();
                SqlLiteral str = (SqlLiteral)ctx.Read();
                return new OraForceString(force, str, 0);
            }
        }
        #endregion
        
        #region Factory

		[ExcludeFromCodeCoverage]
        public static Factory<OraForceString,Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        private static NodeFactory factory;
        /// <summary>
        /// Returned as the serializer's Key, so this node type is identified in stored data by this
        /// value.
        /// </summary>
        private const long uniqueKey = 639276723780143326;

		[ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraForceString,Builder>
        {
            protected override OraForceString CreateErrorNode(ref LocationInfo location)
            {
                return new OraForceString(ref location);
            }

            protected override OraForceString CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraForceString(text);
            }

            public override Builder CreateBuilder(OraForceString node)
            {
                return new Builder(node);
            }
        }

        #endregion
        #region Copy and Replace

		[ExcludeFromCodeCoverage]
        public OraForceString Copy(SqlLiteral @string = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The keyword is always taken from this node. A null argument keeps the existing
            // literal, so the literal cannot be removed by copying.
            OraForceString result = OraEmit.Instance.CreateForceString(this.Force, @string ?? this.String);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

		[ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Both children go through the replacer context, so either the keyword or the literal
            // can be substituted.
            return OraEmit.Instance.CreateForceString(ctx.Apply(this.Force), ctx.Apply(this.String));
        }

        #endregion
        #region Builder

		[ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraForceString>
        {
            /// <summary>
            /// Holds the literal for the next build. It starts as the origin's literal, or null
            /// when there is no origin.
            /// </summary>
            private SqlLiteral str;

            public Builder(OraForceString origin = null)
                : base(origin)
            {
                if (origin == null)
                    return;
                str = origin.String;
            }

            public override int TypeId { get { return OraConstants.ForceString; } }
            
            public SqlLiteral String
            {
                get { return str; }
                set
                {
                    // Null is rejected only for a fresh builder. With an origin, a null value is
                    // allowed and makes Copy fall back to the origin's literal.
                    if (Origin == null && value == null)
                        throw new System.ArgumentNullException("value", "String value can't be null.");
                    str = value;
                    SetModified();
                }
            }

            protected override OraForceString BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(str, this.CopyTrackerToken);

                try
                {
                    // Only the literal and collected comments are passed here, since the builder
                    // holds no keyword. A null literal surfaces as the base builder's
                    // missing-member exception.
                    return OraEmit.Instance.ForceString(str, Comments);
                }

                catch (ArgumentNullException ane)
                {
                    throw GetMissingMemberException(ane);
                }
            }
            
        }
        
        #endregion
        #region Overriden members

		[ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            // Ties this node to the Oracle language services rather than whatever default the base
            // class provides.
            get { return OraLanguageServices.Instance; }
        }
        #endregion

        #region Private Members

        /// <summary>
        /// Initialized from OraLanguageServices.InitToken when this type's static fields are first
        /// used. The constructors read it only to force that initialization.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken = OraLanguageServices.InitToken;
        
        #endregion
    }

}
