using EnvDTE;

namespace ZalbeRia.Candle.SystemModel.CodeGeneration.CodeModel
{
  /// <summary>
  /// Visitor of the elements that <see cref="CodeModelWalker"/> walks.
  /// </summary>
  public interface ICodeModelVisitor
  {
    void BeginTraverse(FileCodeModel fcm);
    void EndTraverse(FileCodeModel fcm);
    void Visit(CandleCodeNamespace element);
    void Visit(CandleCodeClass element);
    void Visit(CandleCodeFunction element);
    void Visit(CandleCodeProperty element);
    void Visit(CandleCodeElement element);
  }

  /// <summary>
  /// Chooses the elements that <see cref="CodeModelWalker"/> hands to its visitor.
  /// </summary>
  public interface ICodeModelVisitorFilter
  {
    bool ShouldVisit(CandleCodeElement element);
  }
}
