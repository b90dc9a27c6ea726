/*
 * Represents a WITH or WITHOUT keyword paired with a time zone option as a two-slot node, printed
 * as the keyword text, a space and the option. Parser-facing constructors reject a null keyword or
 * option, while the filler constructor used by deserialization stores whatever it receives. Copy,
 * Replace and the builder rebuild the node through SqlEmit.Instance. The builder keeps the keyword
 * in a plain field and the time zone in a Member slot, which can also be edited through a nested
 * builder or a member proxy.
 */
namespace Miberia.AnsiSql.AST;

using Zenletia.Common.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
public class SqlWithWithoutTimeZone : SqlCompound
{
     public readonly SqlWithOrWithoutKeyword WithOrWithoutKeyword;
     public readonly SqlTimeZoneOption TimeZone;
    public const string NodeName="WithWithoutTimeZone";

     /// <summary>
     /// The two parts are always joined by exactly one space. For example, a keyword whose Text is
     /// "WITH" and an option whose ToString gives "TIME ZONE" produce "WITH TIME ZONE".
     /// </summary>
     public override string ToString()
     {
        // An error node built from location or text leaves both members null; they print as empty
        // text.
        return $"{WithOrWithoutKeyword?.Text} {TimeZone}";
     }

     [ExcludeFromCodeCoverage]
     internal SqlWithWithoutTimeZone(SqlWithOrWithoutKeyword withOrWithoutKeyword, SqlTimeZoneOption timeZone) : this((MemberValidation(withOrWithoutKeyword, timeZone) ? withOrWithoutKeyword : null), timeZone, 0) { }

     [ExcludeFromCodeCoverage]
     private static bool MemberValidation(SqlWithOrWithoutKeyword withOrWithoutKeyword, SqlTimeZoneOption timeZone)
     {
        var message = (withOrWithoutKeyword == null) ? "WithOrWithoutKeyword" :
            (timeZone == null) ? "TimeZone" :
        
            null;
        if (message != null)
       {
            throw new System.ArgumentNullException(message, "SqlWithWithoutTimeZone must not contain null members.");
        }
        else
        {
            return true;
        }
     }

     [ExcludeFromCodeCoverage]
     protected SqlWithWithoutTimeZone(SqlWithOrWithoutKeyword withOrWithoutKeyword, SqlTimeZoneOption timeZone, int __filler) : base(0)
     {
        WithOrWithoutKeyword = withOrWithoutKeyword;
        TimeZone = timeZone;
     }

     [ExcludeFromCodeCoverage]
     internal SqlWithWithoutTimeZone(SqlWithOrWithoutKeyword withOrWithoutKeyword, SqlTimeZoneOption timeZone, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(withOrWithoutKeyword, timeZone) ? withOrWithoutKeyword : null), timeZone) { }

     [ExcludeFromCodeCoverage]
     protected SqlWithWithoutTimeZone(ref LocationInfo locationInfo, SqlWithOrWithoutKeyword withOrWithoutKeyword, SqlTimeZoneOption timeZone) : base(ref locationInfo, false)
     {
        WithOrWithoutKeyword = withOrWithoutKeyword;
        TimeZone = timeZone;
     }

     [ExcludeFromCodeCoverage]
     protected SqlWithWithoutTimeZone(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

     [ExcludeFromCodeCoverage]
     protected internal SqlWithWithoutTimeZone(Sequence<PlainAtom> text): base(text) { }

     [ExcludeFromCodeCoverage]
     protected internal SqlWithWithoutTimeZone(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

     [ExcludeFromCodeCoverage]
     protected SqlWithWithoutTimeZone(PlainAtom node): base(node) { }

     [ExcludeFromCodeCoverage]
     protected override int AstType => SqlConstants.WithWithoutTimeZone;

     [ExcludeFromCodeCoverage]
     protected override int GetSlot(int index, ref Slot slot)
     {
        // Slot 0 is the keyword and slot 1 is the time zone option, the same order the serializer
        // writes. Any other index throws ArgumentException.
        if (index == 0) return slot.Fill(WithOrWithoutKeyword);
        if (index == 1) return slot.Fill(TimeZone);
        throw new System.ArgumentException("Index out of bounds");
     }

     [ExcludeFromCodeCoverage]
     protected override int SlotCount => 2;

     private static NodeFactory factory;

     private const long uniqueKey = 639276723486570259;

     [ExcludeFromCodeCoverage]
     public static Factory<SqlWithWithoutTimeZone, SqlWithWithoutTimeZone.Builder> Factory => factory ?? (factory = new NodeFactory());

     [ExcludeFromCodeCoverage]
     public SqlWithWithoutTimeZone Copy(SqlWithOrWithoutKeyword withOrWithoutKeyword = null, SqlTimeZoneOption timeZone = null, ICopyTrackerTokenSource trackerTokenSource = null)
     {
         // Each argument left null falls back to this node's member, so Copy() with no arguments
         // reproduces both children. The keyword fallback is written as a conditional but behaves
         // like the ?? used for the option.
         var newNode = SqlEmit.Instance.CreateWithWithoutTimeZone(withOrWithoutKeyword == null ? WithOrWithoutKeyword : withOrWithoutKeyword, timeZone ?? TimeZone);
         TrackCopy(newNode, trackerTokenSource);
        return newNode;
     }

     [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
        =>
            SqlEmit.Instance.CreateWithWithoutTimeZone(ctx.Apply(WithOrWithoutKeyword), ctx.Apply(TimeZone));

     [ExcludeFromCodeCoverage]
     private class NodeFactory : Factory<SqlWithWithoutTimeZone, SqlWithWithoutTimeZone.Builder>
     {
        protected override SqlWithWithoutTimeZone CreateErrorNode(ref LocationInfo location)
        {
            return new SqlWithWithoutTimeZone(ref location);
        }

        protected override SqlWithWithoutTimeZone CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SqlWithWithoutTimeZone(text);
        }

        public override SqlWithWithoutTimeZone.Builder CreateBuilder(SqlWithWithoutTimeZone node) => new SqlWithWithoutTimeZone.Builder(node);
     }

     [ExcludeFromCodeCoverage]
     [Export(typeof(ISerializerDelegate))]
     internal class Serializer : CompoundSerializer<SqlWithWithoutTimeZone>
     {
        public override long Key => uniqueKey;

        protected override void WriteChildren(SqlWithWithoutTimeZone node, SerializerContext ctx)
        {
            // Writes the keyword, then the option. CreateObject casts the two reads in that order,
            // so a stream with the order swapped fails the first cast.
            ctx.Write(node.WithOrWithoutKeyword);
            ctx.Write(node.TimeZone);
        }

        protected override SqlWithWithoutTimeZone CreateObject(SerializerContext ctx)
        {
            return new SqlWithWithoutTimeZone(
			((SqlWithOrWithoutKeyword)ctx.Read()),
			((SqlTimeZoneOption)ctx.Read()),
			0);
        }
     }

     [ExcludeFromCodeCoverage]
     public class Builder : CompoundBuilder<SqlWithWithoutTimeZone>
     {
        public Builder(SqlWithWithoutTimeZone origin = null): base(origin)
        {
            if (origin != null)
            {
                // The origin's members seed the builder. The option is written straight into the
                // Member slot's Value rather than through the TimeZone setter.
                this.withOrWithoutKeyword = origin.WithOrWithoutKeyword;
                this.timeZone.Value = origin.TimeZone;
            }
        }
        public override int TypeId => SqlConstants.WithWithoutTimeZone;

        private SqlWithOrWithoutKeyword withOrWithoutKeyword;
        public SqlWithOrWithoutKeyword WithOrWithoutKeyword
        {
            get { return this.withOrWithoutKeyword; }
            set
            {
                // Null is refused only for a builder without an origin. With an origin, null is
                // accepted, and the Copy in BuildImpl then keeps the origin's keyword.
                if (Origin == null && value == null)
                {
                    throw new System.ArgumentNullException("value",
                                                           "WithOrWithoutKeyword value can't be null.");
                }
                this.withOrWithoutKeyword = value;
                this.SetModified();
            }
        }

        private Member<SqlTimeZoneOption> timeZone;
        public SqlTimeZoneOption TimeZone
        {
            get { return this.timeZone.Value; }
            // Null is refused in every case, unlike for the keyword, so the time zone can never be
            // reset to the origin's value by assigning null.
            set { this.timeZone.SetValue(value ?? throw new System.ArgumentNullException("value", "TimeZone value can't be null."), this); }
        }

        public TBuilder GetTimeZoneBuilder<TNode,TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlTimeZoneOption where TBuilder:BaseBuilder, IAstBuilder<TNode>
        {
            // Returns a builder for the time zone option, obtained through the given factory and
            // tied to the same Member slot that TimeZone reads.
            return this.GetBuilder<SqlTimeZoneOption, TNode, TBuilder>(factory,ref this.timeZone);
        }

        public void SetTimeZoneBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlTimeZoneOption
        {
            // Installs an external builder into the time zone slot; BuildImpl reads that slot with
            // GetValue.
            this.timeZone.SetBuilder(builder, this);
        }

        /// <summary>
        /// The proxy reaches the slot through a ref-returning lambda, so edits made through it land
        /// in this builder's field rather than in a copy.
        /// </summary>
        public MemberProxy<SqlTimeZoneOption> GetTimeZoneSlot() => CreateMemberProxy<Builder, SqlTimeZoneOption>(this,
            (Builder builder) => ref builder.timeZone);

        protected override SqlWithWithoutTimeZone BuildImpl()
        {
            if (Origin != null)
            {
                // Both members go to Copy. A null keyword, which is possible only with an origin,
                // falls back to the origin's keyword.
                return Origin.Copy(this.withOrWithoutKeyword,
                                   this.timeZone.GetValue(), CopyTrackerToken);
            }
            try
            {
                // Without an origin, the emitter receives only the two members. An
                // ArgumentNullException it throws is rethrown as the builder's missing-member
                // exception.
                return SqlEmit.Instance.WithWithoutTimeZone(this.withOrWithoutKeyword,
                                                    this.timeZone.GetValue());
            }
            catch (System.ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
     }
}
