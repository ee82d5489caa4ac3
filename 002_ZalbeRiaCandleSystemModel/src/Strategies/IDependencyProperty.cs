using System;

namespace ZalbeRia.Candle.SystemModel.Strategies
{
	/// <summary>
	/// A property that a strategy adds to a model element; its value is kept in a
	/// <see cref="DependencyPropertyValue"/>.
	/// </summary>
	public interface IDependencyProperty
	{
		/// <summary>Type of the property's value.</summary>
		Type PropertyType { get; }
		/// <summary>Type of the <see cref="System.ComponentModel.TypeConverter"/> for the value, or null.</summary>
		Type TypeConverter { get; }
	}
}
