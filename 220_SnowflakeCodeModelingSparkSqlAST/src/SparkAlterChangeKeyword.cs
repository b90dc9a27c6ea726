/*
 * Wraps a SparkAlterChangeKeywords value as a Spark keyword atom by casting it to the general
 * Keyword type handed to SparkKeyword. An enum value converts implicitly to this type through
 * SparkEmit.Instance. A nested serializer, exported through MEF, recreates instances from an empty
 * constructor and identifies itself by a fixed long key. The node index is fetched once, when the
 * type's static fields are initialized.
 */
namespace Snowflake.CodeModeling.Spark.Sql.AST
{
	using System;
	using System.Collections.Immutable;
	using System.Diagnostics.CodeAnalysis;
	using System.ComponentModel.Design;
	using System.ComponentModel.Composition;
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Visitor;
	using Miberia.AnsiSql.AST;
	
	using System.ComponentModel.Composition.Hosting;
	using System;
	using Snowflake.CodeModeling.Spark.Sql.AST;
	using System.Collections.Immutable;
	using Miberia.Assessment.AssessmentMode.Model;
	using Miberia.Assessment.AssessmentMode.Attributes;
	
    public class SparkAlterChangeKeyword
        : SparkKeyword, IUnfixedAtom
    {
        #region XSerializer
        /// <summary>
        /// Returned as Key by the nested Serializer, tying serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 638398932543224430L;

        /// <summary>
        /// Empty constructor used by Serializer.CreateObject, which fills in the instance
        /// afterwards.
        /// </summary>
        protected SparkAlterChangeKeyword()
        {
        }
        /// <summary>
        /// The kind is cast to Keyword so the base class stores it like any other keyword value.
        /// </summary>
        internal SparkAlterChangeKeyword(string text, SparkAlterChangeKeywords kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        internal SparkAlterChangeKeyword(SparkAlterChangeKeywords kind, ref EmitMetadata md) 
            : base((Keyword) kind, ref md)
        {
        }

        /// <summary>
        /// Lets a SparkAlterChangeKeywords value be used wherever this type is expected;
        /// default(Comments) means the new keyword carries no comments.
        /// </summary>
        public static implicit operator SparkAlterChangeKeyword(SparkAlterChangeKeywords kind)
        {
            return SparkEmit.Instance.AlterChangeKeyword(kind, default(Comments));
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SparkConstants.AlterChangeKeyword;
            }
        }
        #endregion



        #region Serializer
        /// <summary>
        /// The Export attribute makes this serializer discoverable through MEF as an
        /// ISerializerDelegate.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Serializer<SparkAlterChangeKeyword>
        {
            protected override SparkAlterChangeKeyword CreateObject(SerializerContext ctx)
            {
                return new SparkAlterChangeKeyword();
            }

            public override long Key
            {
                get { return SparkAlterChangeKeyword.uniqueKey; }
            }
        } // class Serializer
        #endregion Serializer

        #region Index key
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => SparkAlterChangeKeyword.nodeIndex;

        /// <summary>
        /// Obtained once from Atom.GetNodeIndex when static fields are initialized and returned by
        /// NodeIndex for every instance of this type.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        #endregion Index key
    }
}
