/*
 * Acts as the builder for PySource: it carries the name, encoding and other source state, and
 * produces a PySource from itself through CreateSource.
 */
#pragma warning disable

using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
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
  public class PySourceInstance: AstSourceBuilder
  {
    internal PySourceInstance(string name, Encoding encoding)
        : base(name, encoding ?? Encoding.Default)
    {
    }

    public PySourceInstance(PySource source)
        : base(source)
    {
    }
    public string Language
    {
      get { return "Py"; }
    }

    protected override AstSource CreateSource()
    {
      // Passes this builder to the PySource constructor that reads its state.
      return new PySource(this);
    }
  }
}
