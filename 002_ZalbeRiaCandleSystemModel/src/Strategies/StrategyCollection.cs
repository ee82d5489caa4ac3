using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Serialization;

namespace ZalbeRia.Candle.SystemModel.Strategies
{
   /// <summary>
   /// Strategies collection class.
   /// </summary>
   [Serializable]
   [XmlRoot("strategies")]
   public class StrategyCollection : System.Collections.Generic.List<StrategyBase>
   {
      internal List<StrategyTypeReference> GetTypes(IPackagedStrategy namingStrategy)
      {
         List<StrategyTypeReference> types = new List<StrategyTypeReference>();

         foreach (IPackagedStrategy s in this)
            AddReference(types, s);
         // Added last, so it is skipped when a listed strategy has the same type.
         if (namingStrategy != null)
            AddReference(types, namingStrategy);

         return types;
      }

      // Adds a reference, boxing it in a StrategyTypeReference object, to a
      // strategy class, accepted by preprocessor directives generation logic. StrategyTypeReference
      // serves it as a serialization entity for strategy providers to pass references to.
      // A strategy type that is already in the list is not added again.
      private static void AddReference(List<StrategyTypeReference> types, IPackagedStrategy s)
      {
         // Matched on exact runtime type, so the first instance of a type wins and keeps its
         // PackageName.
         bool result = types.Exists(c =>
         {
            return c.StrategyType == s.GetType();
         });
         if (result) return;

         StrategyTypeReference t;
         t.StrategyType = s.GetType();
         t.PackageName = s.PackageName;
         // Types from StrategyBase's own assembly get the bare full name; other types get
         // ",AssemblyName" appended, e.g. "Ns.MyStrategy,MyLib", so they can still be resolved
         // from outside.
         if (s.GetType().Assembly == typeof(StrategyBase).Assembly)
            t.StrategyTypeName = s.GetType().FullName;
         else
            t.StrategyTypeName = s.GetType().FullName + "," + s.GetType().Assembly.GetName().Name;

         types.Add(t);
      }

      public StrategyCollection()
      {
      }
   }
}
