/*
 * Defines a Snowflake DDL syntax-tree node that carries one SqlLiteral as a configuration value.
 * Callers outside the class reach it through SfEmit, Factory or the nested Builder. The internal
 * constructors check that the literal is not null and then chain to protected ones that only store
 * it; the serializer and the error paths call the protected constructors directly. The node
 * exposes its literal as slot 0 and rebuilds itself through SfEmit in Copy and Replace. The
 * Builder either copies an origin node or emits a fresh one.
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
    public class SfDdlLiteralConfigurationValue : SfDdlConfigurationValue
    {
        public const string  NodeName = "DdlLiteralConfigurationValue";

        public readonly SqlLiteral Literal;

        [ExcludeFromCodeCoverage]
        internal SfDdlLiteralConfigurationValue(SqlLiteral literal) : this(MemberValidation(literal) ? literal : null, 0) { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlLiteral literal)
        {
            string name = null;
            if(literal is null) name = "Literal";

            if (!(name is null))
            {
                throw new ArgumentNullException(name, $"{nameof(SfDdlLiteralConfigurationValue)} must not contain null members.");
            }

            return true;
        }
 
   
        [ExcludeFromCodeCoverage]
        protected SfDdlLiteralConfigurationValue(SqlLiteral literal, int __filler) : base(0)
        {
            this.Literal = literal;
        }
 
        [ExcludeFromCodeCoverage]
        internal SfDdlLiteralConfigurationValue(SqlLiteral literal, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(literal) ? literal : null) { }

        [ExcludeFromCodeCoverage]
        protected SfDdlLiteralConfigurationValue(ref LocationInfo locationInfo, SqlLiteral literal) : base(ref locationInfo, false)
        {
            this.Literal = literal;
        }

        [ExcludeFromCodeCoverage]
        protected SfDdlLiteralConfigurationValue(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// Error node built from raw atoms; Literal stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfDdlLiteralConfigurationValue(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error node for a location: passes true as the error flag and leaves Literal null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfDdlLiteralConfigurationValue(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SfDdlLiteralConfigurationValue(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SfConstants.DdlLiteralConfigurationValue;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the only child, matching a SlotCount of 1; any other index throws
            // ArgumentException.
            if (index == 0) return slot.Fill(this.Literal);
            throw new ArgumentException("Index out of bounds");
        }       
   
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static Factory<SfDdlLiteralConfigurationValue, Builder> Factory => factory ?? (factory = new NodeFactory());
        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public SfDdlLiteralConfigurationValue Copy(SqlLiteral literal = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SfEmit.Instance.CreateDdlLiteralConfigurationValue(literal is null ? this.Literal : literal);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }


        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node from the literal after the replacer has been applied to it.
            return SfEmit.Instance.CreateDdlLiteralConfigurationValue(ctx.Apply(this.Literal));
        }

        // auxiliary nested classes

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SfDdlLiteralConfigurationValue, Builder>
        {
            protected override SfDdlLiteralConfigurationValue CreateErrorNode(ref LocationInfo location) {
                 return new SfDdlLiteralConfigurationValue(ref location);
            }
            protected override SfDdlLiteralConfigurationValue CreateErrorNode(Sequence<PlainAtom> text) {
                 return new SfDdlLiteralConfigurationValue(text);
            }
            public override Builder CreateBuilder(SfDdlLiteralConfigurationValue node)
            {
                return new Builder(node);
            }
        }
   
        // serialization

        const long uniqueKey = 639276724022671841L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfDdlLiteralConfigurationValue>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SfDdlLiteralConfigurationValue node, SerializerContext ctx)
            {
                ctx.Write(node.Literal);
            }

            protected override SfDdlLiteralConfigurationValue CreateObject(SerializerContext ctx)
            {
                // Reads the single child that WriteChildren wrote and uses the non-validating
                // constructor.
                return new SfDdlLiteralConfigurationValue((SqlLiteral)ctx.Read(), 0);
            }
        }
   
        // builder

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SfDdlLiteralConfigurationValue>
        {
            SqlLiteral literal;

            public Builder(SfDdlLiteralConfigurationValue origin = null) : base(origin)
            {
                if(!(origin is null))
                {
                        // When started from an origin, the builder holds the origin's literal
                        // until it is reassigned.
                        this.literal = origin.Literal;

                }
            }

            public override int TypeId => SfConstants.DdlLiteralConfigurationValue;
           
            #region Properties

            public SqlLiteral Literal
            {
                get => literal;
                set {
                    // Null is rejected only when there is no origin. With an origin, Copy treats a
                    // null literal as "keep the origin's literal".
                    if(this.Origin is null && value is null) {
                        throw new ArgumentNullException("value", "Literal value can't be null.");
                    }
                    literal = value;
                    this.SetModified();
                }
            }
   
            #endregion
         
   
            protected override SfDdlLiteralConfigurationValue BuildImpl()
            {
                if(!(Origin is null)) {
                    // With an origin the result is a copy, which keeps the origin's literal if
                    // Literal was set to null.
                    return Origin.Copy(this.Literal,
                        this.CopyTrackerToken);
                }

                try 
                {
                    return SfEmit.Instance
                        .DdlLiteralConfigurationValue(this.Literal);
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
