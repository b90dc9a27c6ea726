/*
 * Defines the syntax-tree node for the Stdout form of a copy-from option, whose only child is a
 * required keyword, together with its factory, serializer and builder. The validating constructors
 * throw before storing a null keyword. The error constructors build placeholder nodes from a
 * location, raw text or a single atom. The serializer writes the one child and reads it back
 * through the constructor that skips validation. The builder either copies an existing node or
 * asks PgEmit to create a new one.
 */
namespace Miberia.Pg.Sql.Ast
{
    using System;
	using System.ComponentModel.Composition;
	using System.Diagnostics;
			using System.Diagnostics.CodeAnalysis;
	using Miberia.AnsiSql.AST;
	using Zenletia.Common;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Visitor;
	using Zenletia.Common.Tools;
	
	/// <summary>
	/// Implementing IPgCopyFromOption lets this node stand wherever a copy-from option is expected;
	/// its only child is the readonly Stdout keyword.
	/// </summary>
	public class PgCopyFromStdout : PgCompound, IPgCopyFromOption
    {
        public readonly PgKeyword Stdout;

        public const string NodeName = "CopyFromStdout";
        private static NodeFactory @factory;
        private const long uniqueKey = 639276723731602996;

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null keyword throws
        /// ArgumentNullException before any base constructor runs. On success the call chains to
        /// the unchecked overload below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCopyFromStdout(PgKeyword stdout)
          : this(Miberia.Pg.Sql.Ast.PgCopyFromStdout.MemberValidation(stdout) ? stdout : null, 0)
        { }

        /// <summary>
        /// Returns true or throws, so the caller's conditional always passes the argument through
        /// unchanged. The exception's parameter name is the member name, here "Stdout".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgKeyword stdout)
        {
              string missingMemberName = 
                    stdout == null ? "Stdout" : null;
            
            if (missingMemberName != null)
                throw new ArgumentNullException(missingMemberName, "PgCopyFromStdout must not contain null members.");
            
            
            return true;
        }

        /// <summary>
        /// The int parameter only gives this unchecked overload its own signature. The serializer
        /// calls it, so deserialized nodes bypass MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgCopyFromStdout(PgKeyword stdout, int __filler)
:base(0)
        {
            this.Stdout = stdout;
       }

        /// <summary>
        /// Same null check as the plain constructor, then chains to the next overload, which stores
        /// the keyword with isError set to false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCopyFromStdout(PgKeyword stdout, ref LocationInfo locationInfo)
:this(ref locationInfo, Miberia.Pg.Sql.Ast.PgCopyFromStdout.MemberValidation(stdout) ? stdout : null)
        { }

        [ExcludeFromCodeCoverage]
        protected PgCopyFromStdout(ref LocationInfo locationInfo, PgKeyword stdout)
 : base (ref locationInfo, false)
        {
            this.Stdout = stdout;
        }

   
        [ExcludeFromCodeCoverage]
        protected PgCopyFromStdout(ref LocationInfo locationInfo, bool isError)
      : base (ref locationInfo, isError)
    { }

        [ExcludeFromCodeCoverage]
        protected internal PgCopyFromStdout(Sequence<PlainAtom> text)
:base (text)
        {
        }
                

        /// <summary>
        /// Builds an error node that carries only a location, with isError true and Stdout left
        /// null. NodeFactory.CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgCopyFromStdout(ref LocationInfo locationInfo)
      : base (ref locationInfo , true)
        { }

        /// <summary>
        /// Wraps one atom as the node; the null check runs in debug builds only.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgCopyFromStdout(PlainAtom node)
:base (node)
        {
            Debug.Assert(node != null);
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PgConstants.CopyFromStdout;
            }
        }

        /// <summary>
        /// Exposes children by position for generic traversal. Index 0 is the only valid one,
        /// matching a SlotCount of 1, and any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
        return slot.Fill(Stdout);   
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }
    
        /// <summary>
        /// The factory is created on first access and kept in the static field. Later calls return
        /// the same instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<Miberia.Pg.Sql.Ast.PgCopyFromStdout, Miberia.Pg.Sql.Ast.PgCopyFromStdout.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new Miberia.Pg.Sql.Ast.PgCopyFromStdout.NodeFactory());
            }
        }

        /// <summary>
        /// Builds the clone through PgEmit with the same keyword, then hands the clone and the
        /// optional token source to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCopyFromStdout Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var clone = PgEmit.Instance.CreateCopyFromStdout(Stdout);
            base.TrackCopy(clone, trackerTokenSource);
            return clone;
        }

        /// <summary>
        /// Returns a new node built from the keyword after ctx.Apply has run on it; this node is
        /// not changed, since its field is readonly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateCopyFromStdout(ctx.Apply(this.Stdout));
        }
        #region Nested Classes
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Miberia.Pg.Sql.Ast.PgCopyFromStdout, Miberia.Pg.Sql.Ast.PgCopyFromStdout.Builder>
        {
            protected override Miberia.Pg.Sql.Ast.PgCopyFromStdout CreateErrorNode(ref LocationInfo location)
            {
                return new Miberia.Pg.Sql.Ast.PgCopyFromStdout(ref location);
            }

            protected override Miberia.Pg.Sql.Ast.PgCopyFromStdout CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Miberia.Pg.Sql.Ast.PgCopyFromStdout(text);
            }

            public override Builder CreateBuilder(Miberia.Pg.Sql.Ast.PgCopyFromStdout node)
            {
                return new Miberia.Pg.Sql.Ast.PgCopyFromStdout.Builder(node);
            }
        }
        #endregion

        #region Serializer

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate. Key returns uniqueKey to tag this node
        /// type in serialized data, and WriteChildren and CreateObject must handle children in the
        /// same order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<Miberia.Pg.Sql.Ast.PgCopyFromStdout>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(Miberia.Pg.Sql.Ast.PgCopyFromStdout node, SerializerContext ctx)
            {
    
         ctx.Write(node.Stdout);
            }

            /// <summary>
            /// Casts the child read back to PgKeyword, so a non-null child of another type throws
            /// InvalidCastException.
            /// </summary>
            protected override Miberia.Pg.Sql.Ast.PgCopyFromStdout CreateObject(SerializerContext ctx)
            {
                return new Miberia.Pg.Sql.Ast.PgCopyFromStdout(
                    (Miberia.Pg.Sql.Ast.PgKeyword)    ctx.Read()
        , 0);
        }                
        }
        #endregion

        /// <summary>
        /// This builder has no settable members of its own, because the node's only child is a
        /// keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Miberia.Pg.Sql.Ast.PgCopyFromStdout>
    {

        public Builder(Miberia.Pg.Sql.Ast.PgCopyFromStdout origin=null)
            :base(origin)
        {
        }

        public override int TypeId
        {
            get
            {
                    return Miberia.Pg.Sql.Ast.PgConstants.CopyFromStdout;
            }
        }
        
        /// <summary>
        /// With an origin, returns a tracked copy of it. Otherwise it asks PgEmit for a new node
        /// carrying the builder's Comments, and any ArgumentNullException is replaced by the
        /// exception that GetMissingMemberException returns.
        /// </summary>
        protected override Miberia.Pg.Sql.Ast.PgCopyFromStdout BuildImpl()
        {
            if (Origin != null)
            {
                
                return Origin.Copy(CopyTrackerToken);
            }
            
            try
            {
				return PgEmit.Instance.CopyFromStdout(Comments);
            }
            catch(ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }

    }
}
