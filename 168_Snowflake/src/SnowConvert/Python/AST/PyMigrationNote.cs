using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    ///<summary>
    ///<code>
    ///MigrationNote  **Rename: [Hotfix] Light version of the hidden migrationnote element. Contains MigrationNote. only found inside an expect. Search for HF-Rename-MigNote
    ///   :&lt;Migrationnote&gt;
    ///;  **EndNode
    ///</code>
    ///</summary>
    public class PyMigrationNote : PySmallStat
    {
        ///<summary>
        /// <code>&lt;Migrationnote&gt;</code>
        ///</summary>
        public readonly PyKeyword Migrationnote;

        /// <summary>
        /// Throws if the keyword is null, which is possible on error nodes created without members.
        /// </summary>
        public override string GetName()
        {
            return Migrationnote.GetName();
        }

        /// <summary>
        /// Backing field for Factory property, don't use it directly
        /// </summary>
        private static Factory509 factory = null;
        ///<summary>
        ///AST node name
        /// <code>MigrationNote</code>
        ///</summary>
        public const string NodeName = "MigrationNote";
        /// <summary>
        /// This constant is the serialization key, so changing it breaks reading data that was
        /// saved earlier.
        /// </summary>
        private const Int64 uniqueKey = 638309936253380490L;

        ///<summary>
        /// Initialize a new PyMigrationNote instance.
        ///</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal PyMigrationNote(
                PyKeyword migrationnote)
                : this(MemberValidation(migrationnote)? migrationnote:default, default)
        {
        }
        
        /// <summary>
        /// Validation of not null members.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private static bool MemberValidation(
                PyKeyword migrationnote)
        {
            string member = null;
            // The keyword is the only member, and it has to be non-null.
            member = migrationnote == null? nameof(Migrationnote): null;
            if (member != null)
                throw new ArgumentNullException(member, $"{(nameof(PyMigrationNote))} must not contain null members.");
            return true;
        }

        /// <summary>
        /// Initialize a new PyMigrationNote instance with a filler value just to avoid collision with the built-in initializer.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected PyMigrationNote(
                PyKeyword migrationnote
            , int __filler)
                : base(0)
        {
            // The deserializer calls this constructor directly, so no null check is done here.
            this.Migrationnote = migrationnote;
        }

        ///<summary>
        /// Initialize a new PyMigrationNote instance.
        ///</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal PyMigrationNote(
                PyKeyword migrationnote
            , ref LocationInfo locationInfo)
                : this(ref locationInfo, MemberValidation(migrationnote)? migrationnote:default)
        {
        }
        
        /// <summary>
        /// Initialize a new PyMigrationNote instance.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected PyMigrationNote(
                ref LocationInfo locationInfo
            , PyKeyword migrationnote)
                : base(ref locationInfo, false)
        {
            this.Migrationnote = migrationnote;
        }
        
        ///<summary>
        /// Initialize a new PyMigrationNote instance marking it as an error.
        ///</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected PyMigrationNote(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
    
        ///<summary>
        /// Initialize a new list node.
        ///</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal PyMigrationNote(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        ///<summary>
        /// Initialize a new PyMigrationNote instance.
        ///</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal PyMigrationNote(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        ///<summary>
        /// Overloaded constructor for PyMigrationNote because ErrorNodeWithDafaultValue exists.
        ///</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected PyMigrationNote(PlainAtom node)
            : base(node)
        {
        }
    
        ///<summary>
        ///Diagnostic name
        ///</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int AstType
        { 
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
            get
            {
                return PyConstants.MigrationNote;
            }
        }

        ///<summary>
        /// Returns child at specific index.
        /// <param name="slot">Contains ref the found node.</param>
        /// <param name="index">Index to search for the slot.</param>
        /// <throws>ArgumentException</throws>
        ///</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // There is a single slot at index 0, and every other index throws.
            if (index == 0)
                return slot.Fill(Migrationnote);
            throw new ArgumentException("Index out of bounds");
        }
        
        ///<summary>
        /// Returns children count.
        ///</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int SlotCount
        { 
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
            get
            {
                // Has to match the one index GetSlot accepts.
                return 1;
            }
        }

        ///<summary>
        /// AST Factory.
        ///</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public static Factory<PyMigrationNote, Builder> Factory 
        {
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
            get
            {
                // Created lazily and without locking.
                return factory ?? (factory = new Factory509());
            }
        }

        ///<summary>
        /// Clones instance, modifying just indicated nodes.
        ///</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public PyMigrationNote Copy(
                   ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // There is nothing to change, so a copy always reuses the same keyword and only
            // records the copy tracking.
            var result = PyEmit.Instance.CreateMigrationNote(this.Migrationnote);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        ///<summary>
        /// Clone node using the given replacer context.
        ///</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The keyword still goes through the replacer context, so a replaced keyword is used
            // in the clone.
            return PyEmit.Instance.CreateMigrationNote(ctx.Apply(this.Migrationnote));
        }

        /// <summary>
        /// Concrete implementation for the AST factory.
        ///</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private class Factory509 : Factory<PyMigrationNote, Builder>
        {
            ///<summary>
            /// Creates error node that represents a syntactic problem
            ///</summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
            protected override PyMigrationNote CreateErrorNode(ref LocationInfo location)
            {
                return new PyMigrationNote(ref location);
            }
            
            ///<summary>
            /// Creates error node that represents a semantic problem
            ///</summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
            protected override PyMigrationNote CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyMigrationNote(text);
            }
            
            ///<summary>
            /// Creates a new builder instance.
            ///</summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
            public override Builder CreateBuilder(PyMigrationNote node)
            {
                return new Builder(node);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyMigrationNote>
        {
            public override Int64 Key => PyMigrationNote.uniqueKey;
            
            /// <summary>
            /// The keyword is the only child written; CreateObject reads exactly one value back.
            /// </summary>
            protected override void WriteChildren(PyMigrationNote node, SerializerContext ctx)
            {
                ctx.Write(node.Migrationnote);
            }
            
            protected override PyMigrationNote CreateObject(SerializerContext ctx)
            {
                return new PyMigrationNote((PyKeyword)ctx.Read()
                , default);
            }
        }

        /// <summary>
        /// Nodes builder.
        ///</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<PyMigrationNote>
        {
            
            
            /// <summary>
            /// Initializes a new instance of the Builder.
            ///</summary>
            public Builder(PyMigrationNote origin = null): base(origin)
            {
            }
            
            public override int TypeId 
            { 
                get
                {
                    return PyConstants.MigrationNote;
                }
            }

            protected override PyMigrationNote BuildImpl()
            {
                // With no settable members, an origin gives a plain copy, and otherwise the
                // emitter creates the keyword itself, with only comments attached.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return PyEmit.Instance.MigrationNote(Comments);
                }
                catch (ArgumentNullException  e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
