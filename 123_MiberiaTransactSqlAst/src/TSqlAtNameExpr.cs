/*
 * Models a T-SQL name expression whose only child is one SqlIdent, held in Name, and connects it
 * to the shared AST machinery: slot access, a lazily created factory for error nodes and builders,
 * a serializer, copying and replacement. Value constructors go through MemberValidation, so a null
 * Name throws before the base constructor runs, while the error and text constructors leave Name
 * unset. GetGrammarElement feeds assessment by upper-casing the node's full-format name and
 * reporting it only when it is one of the listed @@ names, and otherwise returning a fixed ignore
 * marker. The Builder either copies an origin node through Copy or emits a fresh node through
 * TSqlEmit.
 */
namespace Miberia.Transact.Sql.Ast;

using System;
using System.Collections.Generic;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;

/// <summary>Represents an instance of ``AtNameExpr``.</summary>
[Category("Functions & Expressions", true, false)]
public class TSqlAtNameExpr : SqlExprName, ITSqlAst, IDynamicGrammarElement
{
    /// <summary>Specifies this node's ``Name`` slot.</summary>
    public readonly SqlIdent Name;
    
    /// <summary>Specifies this node's ``NodeName`` slot.</summary>
    public const string NodeName = "AtNameExpr";
    /// <summary>
    /// Assigned once in the static constructor from TSqlLanguageServices.InitToken; each instance
    /// constructor reads it and discards the value.
    /// </summary>
    private static readonly Nil InitToken;
    private static NodeFactory factory;
    /// <summary>
    /// Returned as Key by the nested Serializer; each node type in these files has its own key
    /// constant.
    /// </summary>
    private const long uniqueKey = 639276723842307670L;
    
    /// <summary>Gets the grammar element name from ITSqlAst implementations for Assessment.</summary>
    /// <param name="elementsContext">Model context for node dependent elements.</param>
    public string GetGrammarElement(IElementsContext elementsContext)
    {
        // Upper-casing means the returned element is always in upper case, even though the set
        // lookup below ignores case anyway.
        var grammarElement = GetName(NameFormat.Fullname).ToUpperInvariant();
        // Example: a name of @@rowcount becomes @@ROWCOUNT, is found in the set and is returned;
        // any name not in the set yields the literal IGNORE_GRAMMAR_ELEMENT so the caller can skip
        // it.
        return grammarElementsToBeCounted.Contains(grammarElement) ? grammarElement : "IGNORE_GRAMMAR_ELEMENT";
    }

    /// <summary>Returns the name specified by the NameFormat with aditional Name info. </summary> 
    public override string GetName(NameFormat format)
    {
        // Only the Simple bit of the flags is tested: any format with that bit set yields the
        // identifier text, and any other yields an empty string, which never matches the grammar
        // set.
        return (format & NameFormat.Simple) != 0 ? Name.Text : string.Empty;
    }

    /// <summary>Returns the list of names that comprise this reference (in order).</summary> 
    public override IEnumerable<string> Names    {        get        {            yield return Name.Text;            
        }
    }

    /// <summary>
    /// Lookup uses OrdinalIgnoreCase, so the case of an entry does not affect matching; because
    /// this is an instance field, each node builds its own set.
    /// </summary>
    private HashSet<string> grammarElementsToBeCounted = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
    {
        "@@DATEFIRST",
        "@@MAX_PRECISION",
        "@@CPU_BUSY",
        "@@NESTLEVEL",
        "@@IDLE",
        "@@LOCK_TIMEOUT",
        "@@IDENTITY",
        "@@MAX_CONNECTIONS",
        "@@TIMETICKS",
        "@@IO_BUSY",
        "@@TOTAL_READ",
        "@@SPID",
        "@@REMSERVER",
        "@@PACK_RECEIVED",
        "@@CONNECTIONS",
        "@@SERVICENAME",
        "@@CURSOR_ROWS",
        "@@TEXTSIZE",
        "@@TOTAL_WRITE",
        "@@DBTS",
        "@@TOTAL_ERRORS",
        "@@LANGUAGE",
        "@@PACK_SENT",
        "@@PROCID",
        "@@ERROR",
        "@@SERVERNAME",
        "@@VERSION",
        "@@FETCH_STATUS",
        "@@ROWCOUNT",
        "@@TRANCOUNT",
        "@@OPTIONS",
        "@@PACKET_ERRORS",
        "@@LANGID",
    };

    /// <summary>
    /// MemberValidation runs while the chained constructor's arguments are evaluated, so a null
    /// name throws ArgumentNullException naming Name before any base initialization; otherwise it
    /// forwards to the filler overload.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TSqlAtNameExpr(SqlIdent name) : this((MemberValidation(name) ? name : null), 0) { }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlIdent name)
    {
        // Returns true or throws and never returns false, so the conditional at each call site
        // always passes the original argument through.
        string message = (name == null ? "Name" : null);
        if (message != null) throw new ArgumentNullException(message, "TSqlAtNameExpr must not contain null members.");
        return true;
    }
    /// <summary>
    /// The unused int only separates this overload from the internal one-argument constructor; it
    /// does no validation, and the serializer calls it directly.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlAtNameExpr(SqlIdent name,  int __filler) : base(0)    {        
        _ = InitToken;
        Name = name;    
    }
    /// <summary>
    /// Same validation as above, but keeps the source location by forwarding to the location-first
    /// protected overload.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TSqlAtNameExpr(SqlIdent name,  ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(name) ? name : null)) { }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlAtNameExpr(ref LocationInfo locationInfo,  SqlIdent name) : base(ref locationInfo, false)    {        
        _ = InitToken;
        Name = name;    
    }
    /// <summary>
    /// This and the following constructors build error or raw-text nodes and leave Name null; the
    /// factory uses the location-only and text forms.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlAtNameExpr(ref LocationInfo locationInfo,  bool isError) : base(ref locationInfo, isError)    {        
        _ = InitToken;
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TSqlAtNameExpr(Sequence<PlainAtom> text) : base(text)    {        _ = InitToken;
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TSqlAtNameExpr( ref LocationInfo locationInfo) : base(ref locationInfo, true)    {        _ = InitToken;    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlAtNameExpr(PlainAtom node) : base(node)    {        _ = InitToken;    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType    {
        get        {
            return TSqlConstants.AtNameExpr;
        }    
    }

    /// <summary>
    /// Exposes the single child to generic tree walkers: index 0 is Name, matching SlotCount of 1,
    /// and any other index throws ArgumentException.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index,  ref Slot slot)    {        
        switch (index)        
        {
            case 0:                
            {
                return slot.Fill(Name);
            }
            default:                
                throw new ArgumentException("Index out of bounds");
        }    
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get
        {
            return 1;
        }
    }
    /// <summary>
    /// Error nodes come from the location-only or text constructors, and CreateBuilder wraps an
    /// existing node as the Builder's origin.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlAtNameExpr, Builder>
    {
        protected override TSqlAtNameExpr CreateErrorNode( ref LocationInfo location)
        {
            return new TSqlAtNameExpr(ref location);
        }
        
        protected override TSqlAtNameExpr CreateErrorNode( Sequence<PlainAtom> text)
        {
            return new TSqlAtNameExpr(text);
        }
        
        public override Builder CreateBuilder(TSqlAtNameExpr node)
        {
            return new Builder(node);
        }
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<TSqlAtNameExpr, Builder> Factory
    {
        get
        {
            // Created on first access and reused afterwards through the static field.
            return factory
                ?? (factory = new NodeFactory());
        }
    }
    /// <summary>
    /// Registered through the Composition Export attribute as an ISerializerDelegate; it writes
    /// only Name, and CreateObject reads it back in the same order into the unvalidated filler
    /// constructor.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlAtNameExpr>
    {
        public override long Key { get { return uniqueKey; } }
        protected override void WriteChildren(TSqlAtNameExpr node,  SerializerContext ctx)
        {
            ctx.Write(node.Name);
        }
        protected override TSqlAtNameExpr CreateObject( SerializerContext ctx)
        {
            return new TSqlAtNameExpr((SqlIdent)ctx.Read(), 0);
        }
    }
    /// <summary>Clone this node optionally assigning new value to each property.</summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TSqlAtNameExpr Copy(  SqlIdent name = null,  Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // A null name argument means keep the current Name; TrackCopy then records the clone
        // against this node using the optional token source.
        var clone = TSqlEmit.Instance.CreateAtNameExpr((name == null ? Name : name));
        this.TrackCopy(clone, trackerTokenSource);
        return clone;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace( ReplacerContext ctx)
    {
        // Builds a new node from whatever the replacer context returns for Name instead of reusing
        // this instance.
        return TSqlEmit.Instance.CreateAtNameExpr(ctx.Apply(Name));
    }
    /// <summary>Specifies this node's ``Services`` slot.</summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
        get
        {
            return TSqlLanguageServices.Instance;
        }
    }

    /// <summary>
    /// Runs before any instance is created, so InitToken is set before the constructors read it.
    /// </summary>
    static TSqlAtNameExpr()
    {
        InitToken = TSqlLanguageServices.InitToken;
    }
    
    /// <summary>Provides a convenience class to create instances of TSqlAtNameExpr.</summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlAtNameExpr>
    {
        /// <summary>Initializes a new instance of the Builder class.</summary>
        /// <param name='origin'>The origin node of the transformation, as provided by ICopyTracker.Track.</param>
        public Builder(TSqlAtNameExpr origin = null) : base(origin)
        {
            // Seeds the builder with the origin's Name, so an untouched builder rebuilds an
            // equivalent node.
            if (origin != null)
            {
                name = origin.Name;
            }
        }
        private SqlIdent name;
        /// <value>Gets value of ``TypeId`` property.</value>
        public override int TypeId
        {
            get {
                return TSqlConstants.AtNameExpr;
            }
        }
        
        /// <value>Gets or sets value of ``Name`` property.</value>
        public SqlIdent Name
        {
            get { return name; }
            set
            {
                // Null is rejected only for a builder without an origin; with an origin, null is
                // allowed and later makes Copy keep the origin's Name.
                if (Origin == null && value == null) throw new ArgumentNullException("value", "Name value can't be null.");
                name=value;
                SetModified();
            }
        }
        
        /// <summary>Creates a new instance of ``TSqlAtNameExpr`` based on this builder.</summary>
        protected override TSqlAtNameExpr BuildImpl()
        {
            // Example: a builder made from a node whose Name is x, then given Name = null, calls
            // Copy(null, ...) and the result still has x.
            if (Origin != null)
            {
                return Origin.Copy(name, CopyTrackerToken);
            }
            else
            {
                try
                {
                    return TSqlEmit.Instance.AtNameExpr(Name);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException thrown while emitting is rethrown as the exception
                    // GetMissingMemberException builds from it.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }// End of Builder class.

}// End of TSqlAtNameExpr class.
