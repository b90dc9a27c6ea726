/*
 * Represents an immutable tree node that wraps exactly one PyName child and reports that child's
 * name through GetName. The internal constructors reject a null Name and then chain to protected
 * constructors that only assign it. The single child is exposed through GetSlot at index 0. Copy,
 * Replace and the nested Builder create new nodes through PyEmit.Instance. A null name passed to
 * Copy means "keep the current one", and this rule shapes how the Builder treats null.
 */
namespace Snowflake.SnowConvert.Python.AST;

public class PyDelTName : PyDelTAtom
{
    public readonly PyName Name;
    public const string NodeName = "DelTName";
    
    /// <summary>
    /// Created on the first read of Factory and reused afterwards.
    /// </summary>
    private static Factory280 factory;
    /// <summary>
    /// Returned as the serializer's Key; it differs from the other node types' values in these
    /// files.
    /// </summary>
    private const long uniqueKey = 638309936253136620L;
    public override string GetName()
    {
        return this.Name.GetName();
    }
    /// <summary>
    /// The check runs inside the chained argument, before assignment. The 0 selects the protected
    /// overload that takes the same PyName.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyDelTName(PyName name) : 
            this(MemberValidation(name) ? name : null, 0)
    {
    }

    /// <summary>
    /// Either throws an ArgumentNullException naming Name or returns true; the bool lets the call
    /// sit in a constructor initializer.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(PyName name)
    {
        string nullMember = name == null ? "Name" : null;
        if (nullMember != null)
            throw new System.ArgumentNullException(nullMember, "PyDelTName must not contain null members.");
        return true;
    }

    /// <summary>
    /// Unchecked assignment; deserialized nodes arrive here through CreateObject.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyDelTName(PyName name, int __filler) : 
            base(0)
    {
        this.Name = name;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyDelTName(PyName name, ref Zenletia.Common.AST.LocationInfo locationInfo) : 
            this(ref locationInfo, MemberValidation(name) ? name : null)
    {
    }

    /// <summary>
    /// Passes isError as false, so a located node built here is not an error node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyDelTName(ref Zenletia.Common.AST.LocationInfo locationInfo, PyName name) : 
            base(ref locationInfo, false)
    {
        this.Name = name;
    }

    /// <summary>
    /// Error constructor that leaves Name unassigned, so it stays null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyDelTName(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PyDelTName(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
            base(text)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PyDelTName(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
            base(ref locationInfo, true)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyDelTName(Zenletia.Common.AST.PlainAtom node) : 
            base(node)
    {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get
        {
            return PyConstants.DelTName;
        }
    }

    /// <summary>
    /// Index 0 is the only slot and holds Name; any other index throws ArgumentException.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
        switch (index)
        {
            case 0:
                return slot.Fill(Name);
            default: throw new System.ArgumentException("Index out of bounds");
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
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static new Zenletia.Common.AST.Factory<PyDelTName, Builder> Factory
    {
        get
        {
            return factory ?? (factory = new Factory280());
        }
    }

    /// <summary>
    /// A null name keeps this.Name, so Copy can never clear the child. For example, Copy() rebuilds
    /// with the same Name and then hands the result and the token source to TrackCopy.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PyDelTName Copy(PyName name = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var result = PyEmit.Instance.CreateDelTName(name == null ? this.Name : name);
        this.TrackCopy(result, trackerTokenSource);
        return result; 
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        // Runs the single child through ctx.Apply and builds a new node from the result.
        return PyEmit.Instance.CreateDelTName(ctx.Apply(this.Name));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class Factory280: Zenletia.Common.AST.Factory<PyDelTName, Builder>
    {

        protected override PyDelTName CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
        {
            return new PyDelTName(ref location);
        }

        protected override PyDelTName CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
        {
            return new PyDelTName(text);
        }

        public override Builder CreateBuilder(PyDelTName node)
        {
            return new Builder(node);
        }
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer: Zenletia.Common.AST.Compound.CompoundSerializer<PyDelTName>
    {
        public override long Key
        {
            get
            {
                return uniqueKey;
            }
        }
        /// <summary>
        /// Writes only Name, which CreateObject reads back as its single value.
        /// </summary>
        protected override void WriteChildren(PyDelTName node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            ctx.Write(node.Name);
        }

        protected override PyDelTName CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // Casts the one value read to PyName and uses the unchecked overload.
            return new PyDelTName((PyName)ctx.Read(), 0);
        }
    }
    /// <summary>
    /// Holds the Name child as a plain field, with no nested-builder support.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<PyDelTName>
    {
        PyName name;
        public Builder(PyDelTName origin = null) : 
                base(origin)
        {
            if (origin != null)
            {
                this.name = origin.Name;
            }
        }
        public override int TypeId
        {
            get
            {
                return PyConstants.DelTName;
            }
        }
        public PyName Name
        {
            get
            {
                return this.name;
            }
            // Null is refused only when the builder has no origin. With an origin, null is
            // accepted, and because BuildImpl passes it to Copy, the built node keeps the origin's
            // Name.
            set
            {
                if (Origin == null)
                {
                    if (value == null)
                        throw new System.ArgumentNullException("value", "Name value can't be null.");
                }
                this.name = value;
                // Runs after every accepted assignment, including one that stores the same value
                // again.
                SetModified();
            }
        }
        protected override PyDelTName BuildImpl()
        {
            // Copying the origin means a null name here still yields the origin's Name.
            if (Origin != null)
            {
                return this.Origin.Copy(this.name, this.CopyTrackerToken);
            }

            try
            {
                // With no origin and Name never set, name is null. Any ArgumentNullException from
                // this call is rethrown through GetMissingMemberException.
                return PyEmit.Instance.DelTName(this.name);
            }
            catch (System.ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);    
            }
        }
    }
}
