/*
 * Wraps EnvDTE code model elements in a tree of typed wrappers that a visitor can walk.
 * CreateFromCodeElement picks the wrapper class from the element's kind. Namespace and class
 * wrappers override GetMembers to expose their children. Members builds the child wrappers on
 * first read, with this element as their parent, and caches them. Accept double-dispatches to the
 * visitor's overload for the wrapper's own type; it visits only this element, not its members.
 */
using System.Collections.Generic;
using EnvDTE;

namespace ZalbeRia.Candle.SystemModel.CodeGeneration.CodeModel
{
  /// <summary>
  /// Wrapper of an EnvDTE <see cref="CodeElement"/> walked by <see cref="CodeModelWalker"/>.
  /// </summary>
  public class CandleCodeElement
  {
    readonly CandleCodeElement _parent;
    readonly CodeElement _element;
    /// <summary>
    /// Null until Members is first read, then reused, so code elements added to the source later do
    /// not appear in this wrapper.
    /// </summary>
    List<CandleCodeElement> _members;

    protected CandleCodeElement(CandleCodeElement parent, CodeElement element)
    {
      _parent = parent;
      _element = element;
    }

    /// <summary>
    /// Creates the wrapper that matches the kind of the code element.
    /// </summary>
    public static CandleCodeElement CreateFromCodeElement(CandleCodeElement parent, CodeElement element)
    {
      // Example: an interface or struct gets a CandleCodeClass, like a class. A kind not listed
      // here, such as a variable, gets the base wrapper, whose member list is always empty.
      switch (element.Kind)
      {
        case vsCMElement.vsCMElementNamespace:
          return new CandleCodeNamespace(parent, element);
        case vsCMElement.vsCMElementClass:
        case vsCMElement.vsCMElementInterface:
        case vsCMElement.vsCMElementStruct:
          return new CandleCodeClass(parent, element);
        case vsCMElement.vsCMElementFunction:
          return new CandleCodeFunction(parent, element);
        case vsCMElement.vsCMElementProperty:
          return new CandleCodeProperty(parent, element);
        default:
          return new CandleCodeElement(parent, element);
      }
    }

    public CandleCodeElement Parent { get { return _parent; } }
    public CodeElement CodeElement { get { return _element; } }
    public string Name { get { return _element.Name; } }
    public string FullName { get { return _element.FullName; } }

    /// <summary>
    /// Wrappers of the element's members (namespace and type members).
    /// </summary>
    public IList<CandleCodeElement> Members
    {
      get
      {
        // The list is built on first read, so GetMembers and the wrapping run once per wrapper.
        if (_members == null)
        {
          _members = new List<CandleCodeElement>();
          CodeElements children = GetMembers();
          // Function, property and other wrappers return null here, which leaves an empty list.
          if (children != null)
            foreach (CodeElement ce in children)
              _members.Add(CreateFromCodeElement(this, ce));
        }
        return _members;
      }
    }

    /// <summary>
    /// Only the namespace and class wrappers override this, so only they have members.
    /// </summary>
    protected virtual CodeElements GetMembers()
    {
      return null;
    }

    public virtual void Accept(ICodeModelVisitor visitor)
    {
      // Here the static type of this is CandleCodeElement, so Visit(CandleCodeElement) is chosen.
      // Each subclass overrides Accept so that its own Visit overload is chosen instead.
      visitor.Visit(this);
    }
  }

  public class CandleCodeNamespace : CandleCodeElement
  {
    public CandleCodeNamespace(CandleCodeElement parent, CodeElement element) : base(parent, element) { }
    protected override CodeElements GetMembers() { return ((CodeNamespace)CodeElement).Members; }
    public override void Accept(ICodeModelVisitor visitor) { visitor.Visit(this); }
  }

  public class CandleCodeClass : CandleCodeElement
  {
    public CandleCodeClass(CandleCodeElement parent, CodeElement element) : base(parent, element) { }
    /// <summary>
    /// The cast to CodeType covers classes, interfaces and structs, since CreateFromCodeElement
    /// sends all three kinds here.
    /// </summary>
    protected override CodeElements GetMembers() { return ((CodeType)CodeElement).Members; }
    public override void Accept(ICodeModelVisitor visitor) { visitor.Visit(this); }
  }

  public class CandleCodeFunction : CandleCodeElement
  {
    public CandleCodeFunction(CandleCodeElement parent, CodeElement element) : base(parent, element) { }
    public override void Accept(ICodeModelVisitor visitor) { visitor.Visit(this); }
  }

  public class CandleCodeProperty : CandleCodeElement
  {
    public CandleCodeProperty(CandleCodeElement parent, CodeElement element) : base(parent, element) { }
    public override void Accept(ICodeModelVisitor visitor) { visitor.Visit(this); }
  }
}
