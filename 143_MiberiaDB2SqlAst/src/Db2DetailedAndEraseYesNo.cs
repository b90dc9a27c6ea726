/*
 * Defines two immutable syntax-tree node types for DB2 SQL, one with an optional sampled/unsampled
 * keyword before a DETAILED keyword and one pairing an ERASE keyword with a yes/no keyword. Each
 * node exposes its children through numbered slots, and is created through Db2Emit, a lazily made
 * factory, or a mutable Builder. Public constructors check required members before any field is
 * set, while the filler constructors used by deserialization and the error-node constructors skip
 * that check. Each type has its own exported serializer, which writes the children in slot order
 * and reads them back in the same order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Microsoft.Win32.SafeHandles;
using System.Collections.Immutable;
using System.Linq;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common;
using Zenletia.Common.Tools;

namespace Miberia.DB2.Sql.Ast
{
public partial class Db2Detailed : Db2Compound {
    /// <summary>
    /// Optional child, which may be empty; it is slot 0 and is written first by the serializer.
    /// </summary>
    public readonly Option<Db2SampledUnsampledKeyword> SampledUnsampled;
    /// <summary>
    /// Required child; MemberValidation rejects null for it, and it is slot 1.
    /// </summary>
    public readonly Db2Keyword DETAILED;

    
    
    public const string NodeName = "Detailed";

    static NodeFactory factory;
    /// <summary>
    /// Reported as this serializer's Key; each node type here uses its own constant.
    /// </summary>
    private const long uniqueKey = 639276723740046416L;

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation( Db2Keyword dETAILED) {
// Only DETAILED is checked, because an empty Option is valid for SampledUnsampled.
string __id = (dETAILED == null) ? "DETAILED" : null;
if (__id != null)
    throw new System.ArgumentNullException(__id, "Db2Detailed must not contain null members.");
return true;
}
[ExcludeFromCodeCoverage]
internal Db2Detailed(Option<Db2SampledUnsampledKeyword> sampledUnsampled, Db2Keyword dETAILED) : this(MemberValidation(dETAILED) ? sampledUnsampled : default, dETAILED, 0) { }

[ExcludeFromCodeCoverage]
internal Db2Detailed(Option<Db2SampledUnsampledKeyword> sampledUnsampled, Db2Keyword dETAILED, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(dETAILED) ? sampledUnsampled : default, dETAILED) { }

/// <summary>
/// The unused int only tells this overload apart from the others; it skips validation and location
/// info and is the one the serializer calls.
/// </summary>
protected Db2Detailed(Option<Db2SampledUnsampledKeyword> sampledUnsampled,  Db2Keyword dETAILED, int __filler)
        : base(0) {
this.SampledUnsampled = sampledUnsampled;DETAILED = dETAILED;
    }
    [ExcludeFromCodeCoverage]
    internal Db2Detailed(Option<Db2SampledUnsampledKeyword> sampledUnsampled, ref LocationInfo locationInfo,  Db2Keyword dETAILED)
        : this(ref locationInfo, sampledUnsampled, dETAILED) {}

    [ExcludeFromCodeCoverage]
    protected Db2Detailed(ref LocationInfo locationInfo, Option<Db2SampledUnsampledKeyword> sampledUnsampled,  Db2Keyword dETAILED)
        : base(ref locationInfo, false) {
this.SampledUnsampled = sampledUnsampled; DETAILED = dETAILED;
    }

    [ExcludeFromCodeCoverage]
    protected Db2Detailed(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) {}

    [ExcludeFromCodeCoverage]
    protected internal Db2Detailed(Sequence<PlainAtom> text)
        : base(text) {}

    [ExcludeFromCodeCoverage]
    /// <summary>Creates an error node.</summary>
    protected internal Db2Detailed(ref LocationInfo locationInfo)
        : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected Db2Detailed(PlainAtom node)
        : base(node) {}

    [ExcludeFromCodeCoverage]
    protected override int AstType {
        get { return Db2Constants.Detailed; }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        switch (index) {
            // An empty Option fills the slot through its own Fill rather than through slot.Fill.
            case 0: return this.SampledUnsampled.Fill(ref slot);
            case 1: return slot.Fill(DETAILED);
        }
        // Only indexes 0 and 1 exist, matching SlotCount of 2.
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount {
        get {
            return 2;
        }
    }
    [ExcludeFromCodeCoverage]
    public static Factory<Db2Detailed, Builder> Factory {
        // Created on the first access and then kept in the static field.
        get { return factory ?? (factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    public Db2Detailed Copy(Option<Db2SampledUnsampledKeyword>? sampledUnsampled =  null, ICopyTrackerTokenSource trackerTokenSource = null) {
// A null argument means "keep the current value", so Copy() with no arguments gives an equal node;
// DETAILED is always carried over from this node.
Db2Detailed result = Db2Emit.Instance.CreateDetailed(sampledUnsampled ?? this.SampledUnsampled, DETAILED);
        TrackCopy(result, trackerTokenSource);
        return result;
    }


    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
        // Each child goes through the replacer context, and a new node is built from the results.
        return Db2Emit.Instance.CreateDetailed(ctx.Apply(this.SampledUnsampled), ctx.Apply(DETAILED));
    }

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<Db2Detailed, Builder> {
        protected override Db2Detailed CreateErrorNode(ref LocationInfo location) {
            return new Db2Detailed(ref location);
        }

        protected override Db2Detailed CreateErrorNode(Sequence<PlainAtom> text) {
            return new Db2Detailed(text);
        }

        public override Builder CreateBuilder(Db2Detailed node) {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<Db2Detailed> {
        public override long Key { get { return uniqueKey; } }
        protected override void WriteChildren(Db2Detailed node, SerializerContext ctx) {
// SampledUnsampled node
node.SampledUnsampled.Serialize(ctx);
// DETAILED node

ctx.Write(node.DETAILED);
        }
              
        protected override Db2Detailed CreateObject(SerializerContext ctx) {
// Children must be read in the same order WriteChildren wrote them: the Option first, then the
// keyword.
return new Db2Detailed(Option<Db2SampledUnsampledKeyword>.Read(ctx), /* SampledUnsampled */
(Db2Keyword)ctx.Read(), 
0
);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<Db2Detailed> {
private Db2SampledUnsampledKeyword sampledUnsampled;
        public Builder(Db2Detailed origin = null)
            : base(origin) {
            if (origin == null)
                return;
// If the origin's Option is empty, the field stays null.
if (origin.SampledUnsampled.HasValue)
sampledUnsampled = origin.SampledUnsampled.Value;
        }
        public override int TypeId {
            get { return Db2Constants.Detailed; }
        }
        
        public Db2SampledUnsampledKeyword SampledUnsampled {
            get { return sampledUnsampled; }
            set {
                sampledUnsampled = value;
                SetModified();
            }
        }
        /// <summary>
        /// With an origin, the result is a Copy that keeps any member left unset; without one, a
        /// new node is emitted with the builder's Comments attached.
        /// </summary>
        protected override Db2Detailed BuildImpl() {
if (Origin != null) {
return Origin.Copy(
sampledUnsampled, CopyTrackerToken);
}
try {
return Db2Emit.Instance.Detailed(
sampledUnsampled, Comments);
} catch (System.ArgumentNullException exc) {
throw GetMissingMemberException(exc);
}
        }
    }
}

public partial class Db2EraseYesNo : Db2UsingStogroupElement {
    public readonly Db2Keyword ERASE;
    public readonly Db2YesNoKeyword Keyword;

    
    
    public const string NodeName = "EraseYesNo";

    static NodeFactory factory;
    private const long uniqueKey = 639276723740047531L;

    [ExcludeFromCodeCoverage]
    internal Db2EraseYesNo( Db2Keyword eRASE,  Db2YesNoKeyword keyword)
        : this(MemberValidation(eRASE, keyword)?eRASE:null, keyword,
0) {}

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation( Db2Keyword eRASE,  Db2YesNoKeyword keyword) {
// ERASE is checked before Keyword, so when both are null the exception names "ERASE".
string __id = (eRASE == null) ? "ERASE" : (keyword == null) ? "Keyword" : null;
if (__id != null)
    throw new System.ArgumentNullException(__id, "Db2EraseYesNo must not contain null members.");
return true;
}
/// <summary>
/// Unvalidated path with no location info, used by CreateObject in the serializer.
/// </summary>
protected Db2EraseYesNo( Db2Keyword eRASE,  Db2YesNoKeyword keyword, int __filler)
        : base(0) {
this.ERASE = eRASE;this.Keyword = keyword;
    }
    [ExcludeFromCodeCoverage]
    internal Db2EraseYesNo( Db2Keyword eRASE,  Db2YesNoKeyword keyword, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(eRASE, keyword)?eRASE:null, keyword) {}

    [ExcludeFromCodeCoverage]
    protected Db2EraseYesNo(ref LocationInfo locationInfo,  Db2Keyword eRASE,  Db2YesNoKeyword keyword)
        : base(ref locationInfo, false) {
this.ERASE = eRASE;this.Keyword = keyword;
    }

    [ExcludeFromCodeCoverage]
    protected Db2EraseYesNo(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) {}

    [ExcludeFromCodeCoverage]
    protected internal Db2EraseYesNo(Sequence<PlainAtom> text)
        : base(text) {}

    [ExcludeFromCodeCoverage]
    /// <summary>Creates an error node.</summary>
    protected internal Db2EraseYesNo(ref LocationInfo locationInfo)
        : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected Db2EraseYesNo(PlainAtom node)
        : base(node) {}

    [ExcludeFromCodeCoverage]
    protected override int AstType {
        get { return Db2Constants.EraseYesNo; }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        switch (index) {
            // ERASE is slot 0 and Keyword is slot 1, the same order the serializer writes them in.
            case 0: return slot.Fill(ERASE);
            case 1: return slot.Fill(Keyword);
        }
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount {
        get {
            return 2;
        }
    }
    [ExcludeFromCodeCoverage]
    public static Factory<Db2EraseYesNo, Builder> Factory {
        get { return factory ?? (factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    public Db2EraseYesNo Copy( Db2YesNoKeyword keyword = null, ICopyTrackerTokenSource trackerTokenSource = null) {
// ERASE cannot be replaced through Copy; a null keyword keeps this node's Keyword.
Db2EraseYesNo result = Db2Emit.Instance.CreateEraseYesNo(ERASE, keyword ?? this.Keyword);
        TrackCopy(result, trackerTokenSource);
        return result;
    }


    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
        // Both children are mapped through the replacer context, and the results go to
        // CreateEraseYesNo.
        return Db2Emit.Instance.CreateEraseYesNo(ctx.Apply(ERASE), ctx.Apply(this.Keyword));
    }

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<Db2EraseYesNo, Builder> {
        protected override Db2EraseYesNo CreateErrorNode(ref LocationInfo location) {
            return new Db2EraseYesNo(ref location);
        }

        protected override Db2EraseYesNo CreateErrorNode(Sequence<PlainAtom> text) {
            return new Db2EraseYesNo(text);
        }

        public override Builder CreateBuilder(Db2EraseYesNo node) {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<Db2EraseYesNo> {
        public override long Key { get { return uniqueKey; } }
        protected override void WriteChildren(Db2EraseYesNo node, SerializerContext ctx) {
// ERASE node

ctx.Write(node.ERASE);
// Keyword node

ctx.Write(node.Keyword);
        }
              
        protected override Db2EraseYesNo CreateObject(SerializerContext ctx) {
// The reads mirror WriteChildren: ERASE first, then Keyword, each cast back to its declared type.
return new Db2EraseYesNo(
(Db2Keyword)ctx.Read(), /* ERASE */
(Db2YesNoKeyword)ctx.Read(), /* Keyword */
0
);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<Db2EraseYesNo> {
private Db2YesNoKeyword keyword;
        public Builder(Db2EraseYesNo origin = null)
            : base(origin) {
            if (origin == null)
                return;
// ERASE is not held by the builder; it comes from the origin when Copy is used in BuildImpl.
keyword = origin.Keyword;
        }
        public override int TypeId {
            get { return Db2Constants.EraseYesNo; }
        }
        
        public Db2YesNoKeyword Keyword {
            get { return keyword; }
            set {
                // Null is rejected only for a fresh builder; with an origin, a null keyword later
                // makes Copy keep the origin's Keyword.
                if(Origin == null && value == null) {
                    throw new System.ArgumentNullException(string.Concat(nameof(value)), "Keyword value can't be null.");
                }
                keyword = value;
                SetModified();
            }
        }
        /// <summary>
        /// Without an origin, a keyword that was never set reaches Db2Emit as null, and the
        /// resulting ArgumentNullException is turned into a missing-member error.
        /// </summary>
        protected override Db2EraseYesNo BuildImpl() {
if (Origin != null) {
return Origin.Copy(
keyword, CopyTrackerToken);
}
try {
return Db2Emit.Instance.EraseYesNo(
keyword, Comments);
} catch (System.ArgumentNullException exc) {
throw GetMissingMemberException(exc);
}
        }
    }
}

}
