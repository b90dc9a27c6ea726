/*
 * Models a Spark constraint characteristic holding exactly one child, a RELY or NORELY keyword
 * node, exposed as RelyNorely. The internal constructors reject a null keyword, while the filler
 * overload used by deserialisation does not. The Builder keeps only the keyword's kind as an enum
 * and turns it back into a node through Copy or SparkEmit. The serializer writes and reads the
 * single child.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.Spark.Sql.Ast
{
    [GrammarElement("ALTER TABLE column_constraint_characteristic")]
    [Category("DDL")]
    public class SparkNoRelyConstraint : SparkCompound, ISqlConstraintCharacteristics
    {
        /// <summary>
        /// The only child and slot 0; the internal constructors require it to be non-null.
        /// </summary>
        public SqlRelyNorelyKeyword RelyNorely;
        public const string NodeName = "NoRelyConstraint";
        
        [ExcludeFromCodeCoverage]
        internal SparkNoRelyConstraint(SqlRelyNorelyKeyword relyNorely) :
            this(MemberValidation(relyNorely)?relyNorely:null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlRelyNorelyKeyword relyNorely)
        {
            string paramName = relyNorely == null ? "RelyNorely" : null;
            if (paramName != null)
            {
                throw new System.ArgumentNullException(paramName, $"{nameof(SparkNoRelyConstraint)} must not contain null members.");
            }
            return true;
        }

        private static NodeFactory factory;
        
        [ExcludeFromCodeCoverage]
        protected SparkNoRelyConstraint(SqlRelyNorelyKeyword relyNorely, int __filler) : base(0)
        {
            RelyNorely = relyNorely;
        }
        
        [ExcludeFromCodeCoverage]
        internal SparkNoRelyConstraint(SqlRelyNorelyKeyword relyNorely, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(relyNorely)?relyNorely:null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SparkNoRelyConstraint(ref LocationInfo locationInfo, SqlRelyNorelyKeyword relyNorely) : base(ref locationInfo, false)
        {
            RelyNorely = relyNorely;
        }
        
        [ExcludeFromCodeCoverage]
        protected SparkNoRelyConstraint(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SparkNoRelyConstraint(Sequence<PlainAtom> text) : base(text)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SparkNoRelyConstraint(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SparkNoRelyConstraint(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SparkConstants.NoRelyConstraint;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(RelyNorely);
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
         
        [ExcludeFromCodeCoverage]
        public static new Factory<SparkNoRelyConstraint, Builder> Factory
        {
            get
            { 
                // Built on first read and cached in the static field.
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        [ExcludeFromCodeCoverage]
        public new SparkNoRelyConstraint Copy
        (
            RelyNorelyKeyword? relyNorely = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            SparkNoRelyConstraint result = SparkEmit.Instance.CreateNoRelyConstraint
            (
                relyNorely == null ? RelyNorely : SqlEmit.Instance.RelyNorelyKeyword(relyNorely.Value, default(Comments))
            );
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node from the replacer's result for its one child.
            return SparkEmit.Instance.CreateNoRelyConstraint
            (
                ctx.Apply(RelyNorely)
            );
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SparkNoRelyConstraint, Builder>
        {
            protected override SparkNoRelyConstraint CreateErrorNode(ref LocationInfo location) => new SparkNoRelyConstraint(ref location);

            protected override SparkNoRelyConstraint CreateErrorNode(Sequence<PlainAtom> text)  => new SparkNoRelyConstraint(text);

            public override Builder CreateBuilder(SparkNoRelyConstraint node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SparkNoRelyConstraint>
        {
            #region Private Constants
            private const long uniqueKey = 639276723765178279L;
            #endregion

            #region ISerializerDelegate Members
            public override long Key { get { return uniqueKey; } }
            #endregion

            #region CompoundSerializer Members
            /// <summary>
            /// Writes the one child; CreateObject reads it back through the filler constructor, so
            /// no null check runs.
            /// </summary>
            protected override void WriteChildren(SparkNoRelyConstraint node, SerializerContext ctx)
            {
                ctx.Write(node.RelyNorely);
            }
            
            protected override SparkNoRelyConstraint CreateObject(SerializerContext ctx)
            {
                return new SparkNoRelyConstraint((SqlRelyNorelyKeyword)ctx.Read(),0);
            }
            #endregion
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SparkNoRelyConstraint>
        {
            /// <summary>
            /// Stores the keyword kind, not the node; with no origin, or an origin whose keyword is
            /// null, it keeps the enum's default value.
            /// </summary>
            RelyNorelyKeyword relyNorely;

            public Builder(SparkNoRelyConstraint origin = null) : base(origin)
            {
                if  (origin != null && origin.RelyNorely != null)
                {
                    // Only the kind is kept; the builder does not hold the keyword node itself.
                    relyNorely = (RelyNorelyKeyword)origin.RelyNorely.Kind;
                }
            }

            public override int TypeId { get { return SparkConstants.NoRelyConstraint; } }

            public RelyNorelyKeyword RelyNorely
            {
                get { return this.relyNorely; }
                set
                {
                    var node = Origin;
                    this.relyNorely = value;
            SetModified();
                }
            }
            
            [ExcludeFromCodeCoverage]
            protected override SparkNoRelyConstraint BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        relyNorely, 
                        CopyTrackerToken);
                }
                try
                {
                    return SparkEmit.Instance.NoRelyConstraint(
                        relyNorely, 
                        base.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
