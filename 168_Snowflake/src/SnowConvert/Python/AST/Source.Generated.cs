/*
 * Represents a parsed Python source unit: it reports the language tag "Py" and the Python language
 * services, and it keeps a list of custom error messages. Every constructor starts that list
 * empty, so AddCustomError and HasCustomError can run right after construction. The serializer
 * saves the list with the source and restores it. CreateBuilder and PySourceInstance.CreateSource
 * turn a source into a builder and back again.
 */
#pragma warning disable

using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using os = System;
using ot = System.Text;
using oct = System.Collections.Generic;
using oio = System.IO;
using oc = System.Collections;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert;

namespace Snowflake.SnowConvert.Python.AST
{
  public class PySource: AstSource
  {
    public const string MixedIndentationErrorMessage = "Mixed indentation error.";
    internal PySource(in AstSourceMetadata md, Compound program)
    :base(in md)
    {
      CustomErrorCollection = new List<string>();
    }
    
    internal PySource(PySourceInstance builder)
        : base(builder)
    {
      CustomErrorCollection = new List<string>();
    }
    
    public PySource(string name, Encoding encoding, string indent, Compound root)
        : base(name, encoding, indent, root)
    {
      CustomErrorCollection = new List<string>();
    }

    /// <summary>
    /// Used only by the serializer's CreateObject. DeserializeSourceImpl then replaces the empty
    /// list with the stored one.
    /// </summary>
    private PySource()
    {
      CustomErrorCollection = new List<string>();
    }
    public override string Language
    {
      get { return "Py"; }
    }

    public override LanguageServices Services
    {
      get { return PyLanguageServices.Instance; }
    }

    protected override RepositoryItemBuilder CreateBuilder()
    {
      return new PySourceInstance(this);
    }
    [Export(typeof(ISerializerDelegate))]
    protected class Serializer: AstSource.Serializer<PySource>, ISerializerDelegate
    {
      protected override PySource CreateObject(SerializerContext ctx)
      {
        return new PySource();
      }

      protected override void DeserializeSourceImpl(PySource node, SerializerContext ctx)
      {
        // The first lambda creates the list, with n used as its initial capacity. The second reads
        // each entry back as a string, in the order SerializeSourceImpl wrote them.
        node.CustomErrorCollection = ctx.ReadCollection(static (n) => new List<string>(n), static (n, collection, context) => collection.Add((string)context.Read()));
      }
      
      protected override void SerializeSourceImpl(PySource node, SerializerContext ctx)
      {
        ctx.Write(node.CustomErrorCollection, static (n, context) => context.Write(n));
      }
      
      public override long Key
      {
        get
        {
          return uniqueKey;
        }
      }
    }
    private const long uniqueKey = 638309936253425940L;

    /// <summary>
    /// The private setter leaves replacement to this class and its nested serializer.
    /// </summary>
    private ICollection<string> CustomErrorCollection
    {
      get;
      set;
    }

    public void AddCustomError(string customErrorMessage)
    {
      CustomErrorCollection.Add(customErrorMessage);
    }
    
    public bool HasCustomError()
    {
      // Returns true once at least one message has been added.
      return this.CustomErrorCollection.Any();
    }

    public ICollection<string> GetCustomErrors()
    {
      // Returns the live collection, not a copy, so changes made by a caller show up in this
      // source.
      return CustomErrorCollection;
    }
  }
}
