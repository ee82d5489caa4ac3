/*
 * Defines two small helper types: a strategy with one XML attribute, and a dependency property
 * typed as int with no converter. Three tests use them. The first converts dependency property
 * values from text. The second round-trips a strategy list through XmlSerializer. The third finds
 * domain items by a slash-separated path.
 */
using System.IO;
using System.Xml.Serialization;
using Xunit;
using ZalbeRia.Candle.SystemModel.Repository;
using ZalbeRia.Candle.SystemModel.Strategies;

namespace Candle.Tests.Designer
{
    public class NamingStrategy : StrategyBase
    {
        /// <summary>
        /// Written as the attribute "prefix", which the round trip below reads back as "Tb".
        /// </summary>
        [XmlAttribute("prefix")]
        public string Prefix { get; set; }
    }

    public class IntProperty : IDependencyProperty
    {
        public System.Type PropertyType { get { return typeof(int); } }
        /// <summary>
        /// With no converter, conversion relies on PropertyType alone.
        /// </summary>
        public System.Type TypeConverter { get { return null; } }
    }

    public class StrategiesAndDomainsTests
    {
        // K6: a dependency property value read from its string form against the property's type.
        [Fact]
        public void DependencyPropertyValueConvertsAgainstThePropertyType()
        {
            var value = new DependencyPropertyValue();
            Assert.Equal(42, value.GetValue<int>(new IntProperty(), "42"));
            // Text that does not parse, and null, both give the type's default of 0 rather than an
            // exception.
            Assert.Equal(0, value.GetValue<int>(new IntProperty(), "forty-two"));
            Assert.Equal(0, value.GetValue<int>(new IntProperty(), null));
        }

        // K6: a strategies list is written as <strategies> and read back with its items.
        [Fact]
        public void StrategyCollectionRoundTripsThroughXml()
        {
            var list = new StrategyCollection();
            list.Add(new NamingStrategy { PackageName = "Base", Prefix = "Tb" });
            // The extra type list lets XmlSerializer handle the NamingStrategy subclass inside the
            // list; it cannot serialize derived types it was not told about.
            var serializer = new XmlSerializer(typeof(StrategyCollection), new[] { typeof(NamingStrategy) });
            var writer = new StringWriter();
            serializer.Serialize(writer, list);
            Assert.Contains("<strategies", writer.ToString());

            var read = (StrategyCollection)serializer.Deserialize(new StringReader(writer.ToString()));
            var item = Assert.IsType<NamingStrategy>(Assert.Single(read));
            Assert.Equal("Base", item.PackageName);
            Assert.Equal("Tb", item.Prefix);
        }

        // K7: items added to a domain get the domain as parent and are found by their path.
        [Fact]
        public void DomainItemCollectionFindsItemsByPath()
        {
            var root = new DomainItem { Name = "root" };
            var sales = new DomainItem { Name = "Sales" };
            var orders = new DomainItem { Name = "Orders" };
            root.Items.Add(sales);
            sales.Items.Add(orders);

            Assert.Same(root, sales.Parent);
            // Paths are split on "/" one level at a time. The lookup of "sales" finding "Sales"
            // shows that names match regardless of case. A missing segment gives null.
            Assert.Same(orders, root.Items.FindItem("Sales/Orders"));
            Assert.Same(sales, root.Items.FindItem("sales"));
            Assert.Null(root.Items.FindItem("Sales/Invoices"));
        }
    }
}
