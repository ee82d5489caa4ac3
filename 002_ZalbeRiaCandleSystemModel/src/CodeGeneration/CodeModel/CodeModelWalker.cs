/*
 * Walks a FileCodeModel depth-first and hands each element to a visitor. Traverse wraps each
 * top-level namespace and recurses through Members, calling Accept unless the optional filter
 * declines that element. BeginTraverse and EndTraverse bracket the walk, and an ExitException from
 * the visitor ends it early, skipping EndTraverse.
 */
using System;
using EnvDTE;

namespace ZalbeRia.Candle.SystemModel.CodeGeneration.CodeModel
{
  public class CodeModelWalker
  {
    /// <summary>
    /// May be null, in which case every element is visited.
    /// </summary>
    readonly ICodeModelVisitorFilter _filter;
    readonly ICodeModelVisitor _visitor;

    public CodeModelWalker(ICodeModelVisitor visitor)
      : this(visitor, null)
    {
    }

    public CodeModelWalker(ICodeModelVisitor visitor,
                           ICodeModelVisitorFilter filter)
    {
      _filter = filter;
      _visitor = visitor;
    }

    /// <summary>
    /// Traverse the given FileCodeModel object
    /// </summary>
    public void Traverse(FileCodeModel fcm)
    {
      if (fcm == null)
        return;

      try
      {
        _visitor.BeginTraverse(fcm);
        foreach (CodeElement ce in fcm.CodeElements)
        {
          // Only file-level namespaces are walked; other top-level element kinds are skipped, and
          // null is passed as their parent.
          if (ce.Kind == vsCMElement.vsCMElementNamespace)
          {
            CandleCodeNamespace ns = (CandleCodeNamespace)CandleCodeElement.CreateFromCodeElement(null, ce);
            TraverseInternal(ns);
          }
        }
        _visitor.EndTraverse(fcm);
      }
      catch (ExitException)
      {
        /* exit traversal */
      }
    }

    /// <summary>
    /// Internal traverse method.
    /// </summary>
    void TraverseInternal(CandleCodeElement cce)
    {
      if (_filter == null || _filter.ShouldVisit(cce) == true)
      {
      cce.Accept(_visitor);
      }

      // Children are still walked when the filter rejected this element, so the filter drops
      // single elements rather than whole subtrees.
      foreach (CandleCodeElement cce2 in cce.Members)
      {
        TraverseInternal(cce2);
      }
    }

    /// <summary>
    /// You can throw this exception in ICodeModelVisitor methods to stop the traversal.
    /// </summary>
    public class ExitException : Exception
    {
      public ExitException() { }
    }
  }
}
