/*
 * Exposes workspace loading to the repository through one shared composition part that acts as
 * both provider and loader. The supported extensions come from an optional imported setting,
 * falling back to the default workspace extension. Each load builds a Workspace synchronously from
 * the item name and the load context.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Zenletia.Common.Store;
using Zenletia.Common.Tools;

using MEF = System.ComponentModel.Composition;
using Ast = Zenletia.Common.AST;

namespace Miberia.Common.Tasks;

/// <inheritdoc cref="LoaderProvider" />
[MEF.Export(typeof(LoaderProvider))]
[MEF.PartCreationPolicy(MEF.CreationPolicy.Shared)]
public class WorkspaceLoaderProvider : LoaderProvider, IRepoLoader
{
  private static readonly char[] extensionSeparators = [',', ';', ':'];

  private string[] extensions;


  private WorkspaceLoaderProvider()
  {  }

  
  /// <summary>
  /// The value is split on comma, semicolon or colon, so ".wsp;.proj" gives [".wsp", ".proj"];
  /// empty pieces are kept because Split is called without options, and a null value restores the
  /// default.
  /// </summary>
  [MEF.Import("WorkspaceLoaderProvider.Extensions", AllowDefault = true)]
  public string Extensions { set => extensions = value?.Split(extensionSeparators); }


  //-------------------------------------------------------------------

  /// <inheritdoc />
  protected override IEnumerable<string> SupportedExtensions => extensions ?? [Workspace.DefaultExtension];



  //-------------------------------------------------------------------

  /// <inheritdoc cref="IRepoLoader.SourceStore" />
  IItemSourceStore IRepoLoader.SourceStore => SourceStore;


  //-------------------------------------------------------------------

  /// <inheritdoc />
  bool IRepoLoader.Load(string itemName, in LoadContext context, out LoaderResult result)
  {
    // Building the Workspace reads relation metadata from the context's host; this method never
    // returns false.
    result = new LoaderResult(new Workspace(itemName, context));
    return true;
  }


  //-------------------------------------------------------------------

  /// <inheritdoc />
  Task<LoaderResult> IRepoLoader.LoadAsync(string itemName, in LoadContext context)
    => Task.FromResult(new LoaderResult(new Workspace(itemName, context)));


  //-------------------------------------------------------------------
  
  /// <inheritdoc />
  protected override IRepoLoader CreateLoader(string itemName, Repository repo, LoaderHost host)
    => this;
}
