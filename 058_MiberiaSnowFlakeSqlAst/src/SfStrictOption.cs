/*
 * Models a Snowflake SQL option node holding one required STRICT keyword. Through its interfaces
 * it can stand as a routine characteristic, a DDL option or an order-sensitive option. The
 * validating constructors reject a null keyword with ArgumentNullException named "Strict", while
 * the filler, error and missing-node constructors skip that check. The node has a single child
 * slot, which the serializer writes and reads. It has no editable flags, so Copy and the Builder
 * only rebuild it through SfEmit.Instance.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.Collections.Immutable;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Sql.Ast
{
    /// <summary>
    /// Represents a  Ast node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SfStrictOption 
        : SfCompound,  ISqlRoutineCharacteristic, ISqlDdlOption, ISqlCompound, ICompound, IAst, Miberia.AnsiSql.AST.ISqlOrderSensitiveOption
  {
        /// <summary>
        /// The name of this element.
        /// This value is used during serialization and should be equal 
        /// to the name of the variable holding this class.
        /// </summary>
        public const string NodeName = "StrictOption";

        /// <summary>
        /// Required STRICT keyword and the sole child slot.
        /// </summary>
        public readonly SqlKeyword Strict;

        /// <summary>
        /// Validation runs in the chained-constructor argument, so a null keyword throws before any
        /// assignment; the conditional never yields null.
        /// </summary>
        internal SfStrictOption(SqlKeyword strict)
            : this(MemberValidation(strict) ? strict : null,
                   0)
        {
        }

        /// <summary>
        /// Returns true or throws; the bool return lets it sit inside a constructor-initializer
        /// expression.
        /// </summary>
        private static bool MemberValidation(SqlKeyword strict)
        {
            string exception = strict is null ? "Strict" : null;

            if (exception != null)
            {
                throw new ArgumentNullException(exception, "SfStrictOption must not contain null members.");
            }
            return true;
        }
    

        #region Constructors


        /// <summary>
        /// Important: This constructor is used by the SoftCopy and does not initialize all members.
        /// </summary>
        protected SfStrictOption(
            SqlKeyword strict,
            int __filler)
            : base(0)
        {
            Strict = strict;
        }


        /// <summary>
        /// Applies the same null check, then passes the location first to the protected
        /// constructor.
        /// </summary>
        internal SfStrictOption(SqlKeyword strict,
                      ref LocationInfo locationInfo)
            : this(ref locationInfo,
                   MemberValidation(strict) ? strict : null)
        {
        }

       /// <summary>
       /// Passes false as the error flag, marking this as a normal node, and assigns Strict
       /// unchecked.
       /// </summary>
       protected SfStrictOption(ref LocationInfo locationInfo, SqlKeyword strict)
            : base(ref locationInfo, false)
        {
            Strict = strict;
        }

        /// <summary>
        /// Passes only the error flag to the base and leaves Strict unassigned.
        /// </summary>
        protected SfStrictOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// To be used only by the Parser class to instantiate error nodes.
        /// Other clients that wish to instantiate error nodes should use a Parser.
        /// </summary>
        protected internal SfStrictOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }


        /// <summary>
        /// To be used only by the Parser class to instantiate missing nodes.
        /// Other clients that wish to instantiate missing nodes should use a Parser.
        /// </summary>
        protected internal SfStrictOption(ref LocationInfo locationInfo) :
            base(ref locationInfo, true)
        {
        }

        protected SfStrictOption(PlainAtom node)
            : base(node)
        {
        }

        #endregion

        #region Abstract member implementation

        protected override int AstType
        {
            get
            {
                return SfConstants.StrictOption;
            }
        }

        /// <summary>
        /// Only index 0, holding Strict, is valid, matching SlotCount of 1; every other index
        /// throws ArgumentException.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(Strict);
            throw new ArgumentException("Index out of bounds");
        }

        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        #endregion

        #region Factory

        /// <summary>
        /// Lazily created and cached in the static field, without a lock.
        /// </summary>
        public static Factory<SfStrictOption, SfStrictOption.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        private class NodeFactory : Factory<SfStrictOption, SfStrictOption.Builder>
        {
            protected override SfStrictOption CreateErrorNode(ref LocationInfo location)
            {
                return new SfStrictOption(
                    ref location);
            }

            protected override SfStrictOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfStrictOption(text);
            }

            public override SfStrictOption.Builder CreateBuilder(SfStrictOption node)
            {
                return new SfStrictOption.Builder(node);
            }
        }

        private static NodeFactory factory;

        #endregion

        #region Operations

        /// <summary>
        /// Takes no content parameters, so the copy holds the same Strict reference and is a new
        /// node registered through TrackCopy.
        /// </summary>
        public SfStrictOption Copy(
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SfEmit.Instance.CreateStrictOption(
                @strict: Strict);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
    

        /// <summary>
        /// Rebuilds the node from whatever the replacer returns for Strict.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateStrictOption(
                strict: ctx.Apply<SqlKeyword>(Strict));
        }

        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder :
               CompoundBuilder<SfStrictOption>

        {
            /// <summary>
            /// The builder keeps no fields of its own, only the origin and comments managed by the
            /// base.
            /// </summary>
            public Builder(SfStrictOption origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get { return SfConstants.StrictOption; }
            }

            /// <summary>
            /// With an origin the result is a tracked Copy. Otherwise SfEmit builds from the
            /// comments alone, and an ArgumentNullException is turned into the base's
            /// missing-member exception.
            /// </summary>
            protected override SfStrictOption BuildImpl()
            {
                if (this.Origin != null)
                {
                    return Origin.Copy(
                        trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    return SfEmit.Instance.StrictOption(
                        comments: this.Comments
                        );
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion

        #region Serializer

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate; it writes and reads the single Strict
        /// child.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SfStrictOption>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SfStrictOption node, SerializerContext ctx)
            {
                ctx.Write(node.Strict);
            }

            /// <summary>
            /// Casts the read value to SqlKeyword and uses the filler constructor, which skips
            /// validation and location info.
            /// </summary>
            protected override SfStrictOption CreateObject(SerializerContext ctx)
            {
                return new SfStrictOption(
                    (SqlKeyword)ctx.Read(),
                    0);
            }
        }

        #endregion
    
    
        #region UniqueKey

        /// <summary>
        /// Reported by the serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276724022740457L;

        #endregion
    }
}
