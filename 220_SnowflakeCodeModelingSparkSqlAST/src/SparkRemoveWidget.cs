/*
 * Models a REMOVE WIDGET statement as a syntax node with three children: the REMOVE keyword, the
 * WIDGET keyword and the widget's name. The internal constructors check that no child is null and
 * then delegate to protected constructors that store the fields, while the error-node constructors
 * leave the fields unset. Traversal reads the children by index, and the serializer writes and
 * reads them in that same fixed order. Copy, Replace and the Builder each create new nodes through
 * SparkEmit, and Name is the only member the Builder can edit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    [Category("Statement", true, false)]
    [GrammarElement("REMOVE WIDGET", true, false)]
	public class SparkRemoveWidget : SparkStat, ISqlQuery, IDml, ISqlTopLevelStatement, ISqlStatement, IStatement, IAst, IVisitable<IAst>, ILocatable, ISqlCompound, ICompound, ISql, ITopLevelElement, ISqlReturnValue
	{
        public readonly new SparkKeyword Remove;
        public readonly new SparkKeyword Widget;
        public readonly new SqlName Name;
        public const string NodeName = "RemoveWidget";
        /// <summary>
        /// Returned as the serializer's Key, so it identifies this node type's serialized records.
        /// </summary>
        private const long uniqueKey = 638422913530002530L;

        /// <summary>
        /// C# cannot run a statement before a constructor initializer, so validation runs inside
        /// the argument list. MemberValidation either throws or returns true, which means remove is
        /// always passed through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkRemoveWidget(SparkKeyword remove, SparkKeyword widget, SqlName name) : this((MemberValidation(remove, widget, name) ? remove : null), widget, name, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SparkKeyword remove, SparkKeyword widget, SqlName name)
        {
            // Checks the children in the order Remove, Widget, Name and reports only the first
            // null. For example, if both widget and name are null, the exception names "Widget".
            string pName = (remove is null ? "Remove": (widget is null ? "Widget": (name is null ? "Name": null)));
            if (!(pName is null))
            {
                throw new ArgumentNullException(pName, "SparkRemoveWidget must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this overload from the validating internal one
        /// with the same three children. It skips the null check, and Serializer.CreateObject
        /// depends on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkRemoveWidget(SparkKeyword remove, SparkKeyword widget, SqlName name, int __filler) : base(0)
        {
            this.Remove = remove;
            this.Widget = widget;
            this.Name = name;
        }

        /// <summary>
        /// Located counterpart of the first constructor, using the same trick to validate before
        /// delegating.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkRemoveWidget(SparkKeyword remove, SparkKeyword widget, SqlName name, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(remove, widget, name) ? remove : null), widget, name)
        {
        }

        /// <summary>
        /// Passes false where the constructor below passes isError, so nodes built here are not
        /// error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkRemoveWidget(ref LocationInfo locationInfo, SparkKeyword remove, SparkKeyword widget, SqlName name) : base(ref locationInfo, false)
        {
            this.Remove = remove;
            this.Widget = widget;
            this.Name = name;
        }

        /// <summary>
        /// This constructor and the three after it create placeholder nodes and leave Remove,
        /// Widget and Name unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkRemoveWidget(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SparkRemoveWidget(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SparkRemoveWidget(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SparkRemoveWidget(PlainAtom node) : base(node)
        {
        }

        #region // GENERATED

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SparkConstants.RemoveWidget;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            System.Int32 fillerIndex = 0;
            // fillerIndex is 0, so index maps directly to a child. Slots 0 to 2 must stay in the
            // same order as WriteChildren and agree with SlotCount; any other index, such as 3,
            // throws.
            switch (index + fillerIndex)
            {
                case 0:
                    return slot.Fill(this.Remove);
                case 1:
                    return slot.Fill(this.Widget);
                case 2:
                    return slot.Fill(this.Name);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        #region Factory

        private  static Factory1169 factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SparkRemoveWidget, SparkRemoveWidget.Builder> Factory
        {
            get
            {
                // Created on first access and reused afterwards.
                return factory ?? (factory = new Factory1169());
            }
        }

        [ExcludeFromCodeCoverage]
        private class Factory1169 : Factory<SparkRemoveWidget, SparkRemoveWidget.Builder>
        {
            /// <summary>
            /// Both error-node overloads use the placeholder constructors, so the returned node has
            /// no children set.
            /// </summary>
            protected override SparkRemoveWidget CreateErrorNode(ref LocationInfo location)
            {
                return new SparkRemoveWidget(ref location);
            }

            protected override SparkRemoveWidget CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkRemoveWidget(text);
            }

            public override Builder CreateBuilder(SparkRemoveWidget node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region Serializer

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SparkRemoveWidget>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// CreateObject reads back in this exact order, so the two methods must change
            /// together.
            /// </summary>
            protected override void WriteChildren(SparkRemoveWidget node, SerializerContext ctx)
            {
                ctx.Write(node.Remove);
                ctx.Write(node.Widget);
                ctx.Write(node.Name);
            }

            protected override SparkRemoveWidget CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating constructor, so a null read from the stream is not
                // rejected here.
                return new SparkRemoveWidget((SparkKeyword) ctx.Read(), (SparkKeyword) ctx.Read(), (SqlName) ctx.Read(), 0);
            }
        }

        #endregion
 
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SparkRemoveWidget>
        {
            /// <summary>
            /// Only Name is tracked. Remove and Widget cannot be set through this builder.
            /// </summary>
            private Member<SqlName> name;
 
            public Builder(SparkRemoveWidget origin = null) : base(origin)
            {
                if (!(origin is null))
                {
                    this.name.Value = origin.Name;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SparkConstants.RemoveWidget;
                }
            }
 
            public new SqlName Name
            {
                get
                {
                    return this.name.Value;
                }
                set
                {
                    // Rejects null, so a builder can never hold an explicitly cleared name.
                    this.name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this);
                }
            }
 
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.name.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetNameSlot()
            {
                // The lambda returns a reference to the field, so the proxy reads and writes the
                // builder's own member in place.
                return CreateMemberProxy<Builder, SqlName>(this, (builder) => ref builder.name);
            }

            /// <summary>
            /// When the builder was created from an existing node, it copies that node and keeps
            /// its keywords, replacing only the name. Otherwise it creates a new node, and an
            /// ArgumentNullException from that call is rethrown as the builder's missing-member
            /// exception.
            /// </summary>
            protected override SparkRemoveWidget BuildImpl()
            {
                if (!(this.Origin is null))
                {
                    return this.Origin.Copy(this.name.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    return SparkEmit.Instance.RemoveWidget(this.name.GetValue(), this.Comments); //generate
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        public new SparkRemoveWidget Copy(SqlName name = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result =  SparkEmit.Instance.CreateRemoveWidget(this.Remove, this.Widget, (name ?? this.Name)); //generate
            this.TrackCopy(result, trackerTokenSource); 
            return result;
        }
 
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // generate replace
            return SparkEmit.Instance.CreateRemoveWidget(ctx.Apply<SparkKeyword>(this.Remove), ctx.Apply<SparkKeyword>(this.Widget), ctx.Apply<SqlName>(this.Name)); //nogenerate
        }

        #endregion
    }
}
