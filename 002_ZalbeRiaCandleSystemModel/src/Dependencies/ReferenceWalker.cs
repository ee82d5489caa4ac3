/*
 * Walks a model's reference graph depth-first and reports each reached element to an
 * IReferenceVisitor. The public Traverse enters the store's CandleModel first, recurses from the
 * given element, then exits the model. Each element that Accept approves has its IHasReferences
 * children walked and is exited afterward in a finally block.
 */
using System;
using Microsoft.VisualStudio.Modeling;

namespace ZalbeRia.Candle.SystemModel.Dependencies
{
	public class ReferenceWalker
	{
		private readonly ReferenceScope _scope;
		private readonly ConfigurationMode _configuration;
		/// <summary>
		/// Overwritten by each public Traverse call and read by the private recursion.
		/// </summary>
		private IReferenceVisitor _visitor;

		public ReferenceWalker(ReferenceScope scope, ConfigurationMode configuration)
		{
			if (configuration == null)
			{
				throw new ArgumentNullException("configuration");
			}

			_scope = scope;
			_configuration = configuration;
		}

		public void Traverse(IReferenceVisitor visitor, ModelElement element)
		{
			if (visitor == null)
			{
				throw new ArgumentNullException("visitor");
			}

			if (element == null)
			{
				return;
			}

			_visitor = visitor;

			CandleModel model = null;
			// When the start element is the model itself, model stays null, so it is not entered
			// or exited twice.
			if (!(element is CandleModel))
			{
				model = CandleModel.GetInstance(element.Store);
				visitor.Accept(new ReferenceItem(null, model, false));
			}

			Traverse(new ReferenceItem(null, element, false));

			if (model != null)
			{
				visitor.ExitElement(new ReferenceItem(null, model, false));
			}
		}

		private void Traverse(ReferenceItem refItem)
		{
			// A false Accept skips both the children and ExitElement for this item.
			if (_visitor.Accept(refItem))
			{
				try
				{
					var po = refItem.Element as IHasReferences;
					if (po == null)
					{
						return;
					}

					var ports = refItem.Ports;
					// Children are requested with the walker's configuration and scope plus this
					// item's ports and external flag.
					var ctx = new ReferenceContext(_configuration, _scope, ports, refItem.IsExternal);

					foreach (ReferenceItem refChild in po.GetReferences(ctx))
					{
						Traverse(refChild);
					}
				}
				finally
				{
					_visitor.ExitElement(refItem);
				}
			}
		}
	}
}
