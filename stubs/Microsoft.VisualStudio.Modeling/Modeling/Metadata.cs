// Stand-in for Visual Studio's DSL modeling SDK (Microsoft.VisualStudio.Modeling), written from its callers in this
// repository: domain metadata (models, classes, relationships, properties, roles), built by reflection over the
// types each DomainModel lists and the attributes the generated code puts on them.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace Microsoft.VisualStudio.Modeling
{
	public class DomainDataDirectory
	{
		private const BindingFlags Declared = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
		private readonly Store store;
		private readonly Dictionary<Guid, DomainModelInfo> models = new Dictionary<Guid, DomainModelInfo>();
		private readonly Dictionary<Guid, DomainClassInfo> classes = new Dictionary<Guid, DomainClassInfo>();
		private readonly Dictionary<Type, DomainClassInfo> classesByType = new Dictionary<Type, DomainClassInfo>();
		private readonly Dictionary<Guid, DomainPropertyInfo> properties = new Dictionary<Guid, DomainPropertyInfo>();
		private readonly Dictionary<Guid, DomainRoleInfo> roles = new Dictionary<Guid, DomainRoleInfo>();
		private DomainModelInfo coreModel;
		private bool relationshipsScanned;

		internal DomainDataDirectory(Store store) { this.store = store; }

		public Store Store { get { return this.store; } }
		public ICollection<DomainModelInfo> DomainModels { get { return this.models.Values; } }
		public ICollection<DomainClassInfo> DomainClasses { get { return this.classes.Values; } }
		public ICollection<DomainPropertyInfo> DomainProperties { get { return this.properties.Values; } }
		public ICollection<DomainRoleInfo> DomainRoles { get { return this.roles.Values; } }
		public IEnumerable<DomainRelationshipInfo> DomainRelationships
		{
			get { foreach (DomainClassInfo c in this.classes.Values) { DomainRelationshipInfo r = c as DomainRelationshipInfo; if (r != null) yield return r; } }
		}

		public DomainModelInfo FindDomainModel(Guid id) { DomainModelInfo m; this.models.TryGetValue(id, out m); return m; }
		public DomainModelInfo GetDomainModel(Guid id) { return Found(FindDomainModel(id), id); }
		public DomainClassInfo FindDomainClass(Guid id) { DomainClassInfo c; this.classes.TryGetValue(id, out c); return c; }
		public DomainClassInfo GetDomainClass(Guid id) { return Found(FindDomainClass(id), id); }
		public DomainClassInfo FindDomainClass(Type type)
		{
			if (type == null || !typeof(ModelElement).IsAssignableFrom(type)) return null;
			return Register(type, null);
		}
		public DomainClassInfo GetDomainClass(Type type) { DomainClassInfo c = FindDomainClass(type); if (c == null) throw new ArgumentException("Not a domain class: " + type); return c; }
		public DomainClassInfo FindDomainClass(string name)
		{
			foreach (DomainClassInfo c in this.classes.Values) if (c.Name == name || c.FullName == name) return c;
			return null;
		}
		public DomainRelationshipInfo FindDomainRelationship(Guid id) { return FindDomainClass(id) as DomainRelationshipInfo; }
		public DomainRelationshipInfo GetDomainRelationship(Guid id) { return Found(FindDomainRelationship(id), id); }
		public DomainPropertyInfo FindDomainProperty(Guid id) { DomainPropertyInfo p; this.properties.TryGetValue(id, out p); return p; }
		public DomainPropertyInfo GetDomainProperty(Guid id) { return Found(FindDomainProperty(id), id); }
		public DomainRoleInfo FindDomainRole(Guid id)
		{
			DomainRoleInfo r;
			if (!this.roles.TryGetValue(id, out r) && !this.relationshipsScanned)
			{
				// A role can be asked for before its relationship type was ever touched (links not listed by any
				// model): register the relationship types of the loaded models' assemblies once, then look again.
				this.relationshipsScanned = true;
				foreach (DomainModelInfo m in new List<DomainModelInfo>(this.models.Values))
					foreach (Type t in TypesOf(m.ImplementationType.Assembly))
						if (typeof(ElementLink).IsAssignableFrom(t) && !t.ContainsGenericParameters)
							Register(t, t.Assembly == m.ImplementationType.Assembly && m != this.coreModel ? m : null);
				this.roles.TryGetValue(id, out r);
			}
			return r;
		}

		private static Type[] TypesOf(Assembly assembly)
		{
			try { return assembly.GetTypes(); }
			catch (ReflectionTypeLoadException ex) { return Array.FindAll(ex.Types, delegate(Type t) { return t != null; }); }
		}
		public DomainRoleInfo GetDomainRole(Guid id) { return Found(FindDomainRole(id), id); }

		private static T Found<T>(T value, Guid id) where T : class
		{
			if (value == null) throw new DomainDataNotFoundException(id);
			return value;
		}

		#region Loading
		internal void Load(DomainModel model)
		{
			this.relationshipsScanned = false;
			DomainModelInfo info = new DomainModelInfo(this, model);
			this.models[info.Id] = info;
			if (model is CoreDomainModel) this.coreModel = info;
			foreach (Type t in model.AllDomainModelTypes())
			{
				if (typeof(ModelElement).IsAssignableFrom(t)) Register(t, info);
			}
			foreach (DomainModel.DomainMemberInfo m in model.AllDomainProperties())
			{
				DomainClassInfo owner = Register(m.ImplementationClass, info);
				if (!this.properties.ContainsKey(m.PropertyId))
					AddProperty(owner, m.PropertyName, m.PropertyId, m.PropertyHandlerType, FindProperty(m.ImplementationClass, m.PropertyName));
			}
			foreach (DomainModel.DomainRolePlayerInfo r in model.AllDomainRoles())
			{
				DomainRelationshipInfo rel = Register(r.ImplementationClass, info) as DomainRelationshipInfo;
				PropertyInfo p = FindProperty(r.ImplementationClass, r.PropertyName);
				if (rel != null && p != null && !this.roles.ContainsKey(r.DomainRoleId)) AddRole(rel, p, r.DomainRoleId);
			}
		}

		private static PropertyInfo FindProperty(Type type, string name)
		{
			for (Type t = type; t != null; t = t.BaseType)
			{
				PropertyInfo p = t.GetProperty(name, Declared & ~BindingFlags.Static);
				if (p != null) return p;
			}
			return null;
		}

		/// <summary>Registers a domain class type (and its bases), reading its id, properties and roles from attributes.</summary>
		internal DomainClassInfo Register(Type type, DomainModelInfo model)
		{
			DomainClassInfo existing;
			if (this.classesByType.TryGetValue(type, out existing)) return existing;
			if (model == null) model = this.coreModel;
			DomainClassInfo baseInfo = null;
			if (type != typeof(ModelElement) && type.BaseType != null)
				baseInfo = Register(type.BaseType, type.BaseType.Assembly == type.Assembly ? model : null);

			Guid id = OwnId(type);
			if (id == Guid.Empty && baseInfo != null && type.BaseType.IsAbstract && type.BaseType.Name == type.Name + "Base")
			{
				// Generated "double derived" pair: FooBase carries the metadata, Foo is the implementation class.
				this.classesByType[type] = baseInfo;
				baseInfo.SetImplementation(type);
				return baseInfo;
			}
			if (id == Guid.Empty) id = HashId(type.FullName);
			DomainClassInfo info = typeof(ElementLink).IsAssignableFrom(type)
				? new DomainRelationshipInfo(this, model, type, id, baseInfo)
				: new DomainClassInfo(this, model, type, id, baseInfo);
			this.classesByType[type] = info;
			this.classes[id] = info;
			if (model != null) model.AddClass(info);
			ScanMembers(type, info);
			return info;
		}

		private static Guid OwnId(MemberInfo member)
		{
			object[] attrs = member.GetCustomAttributes(typeof(DomainObjectIdAttribute), false);
			if (attrs.Length > 0) return ((DomainObjectIdAttribute)attrs[0]).Id;
			Type type = member as Type;
			if (type != null)
			{
				FieldInfo f = type.GetField("DomainClassId", BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly);
				if (f != null && f.FieldType == typeof(Guid)) return (Guid)f.GetValue(null);
			}
			return Guid.Empty;
		}

		internal static Guid HashId(string name)
		{
			using (MD5 md5 = MD5.Create()) return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(name)));
		}

		private void ScanMembers(Type type, DomainClassInfo info)
		{
			foreach (PropertyInfo p in type.GetProperties(Declared & ~BindingFlags.Static))
			{
				Guid id = OwnId(p);
				object[] roleAttrs = p.GetCustomAttributes(typeof(DomainRoleAttribute), false);
				if (roleAttrs.Length > 0)
				{
					if (id == Guid.Empty) id = StaticGuid(type, p.Name + "DomainRoleId");
					if (id != Guid.Empty && !this.roles.ContainsKey(id) && info is DomainRelationshipInfo) AddRole((DomainRelationshipInfo)info, p, id);
					continue;
				}
				if (id == Guid.Empty) id = StaticGuid(type, p.Name + "DomainPropertyId");
				if (id == Guid.Empty || this.properties.ContainsKey(id)) continue;
				Type handler = FindHandlerType(type, p.Name + "PropertyHandler");
				if (handler != null) AddProperty(info, p.Name, id, handler, p);
			}
		}

		private static Guid StaticGuid(Type type, string name)
		{
			FieldInfo f = type.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.FlattenHierarchy);
			return f != null && f.FieldType == typeof(Guid) ? (Guid)f.GetValue(null) : Guid.Empty;
		}

		private static Type FindHandlerType(Type type, string name)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				Type n = t.GetNestedType(name, BindingFlags.Public | BindingFlags.NonPublic);
				if (n != null && typeof(DomainPropertyValueHandler).IsAssignableFrom(n)) return n;
			}
			return null;
		}

		private void AddProperty(DomainClassInfo owner, string name, Guid id, Type handlerType, PropertyInfo clrProperty)
		{
			DomainPropertyValueHandler handler = null;
			if (handlerType != null)
			{
				FieldInfo instance = handlerType.GetField("Instance", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
				handler = instance != null ? instance.GetValue(null) as DomainPropertyValueHandler : null;
				if (handler == null) handler = (DomainPropertyValueHandler)Activator.CreateInstance(handlerType, true);
			}
			DomainPropertyInfo prop = new DomainPropertyInfo(owner, name, id, handler, clrProperty);
			this.properties[id] = prop;
			owner.AddProperty(prop);
		}

		private void AddRole(DomainRelationshipInfo rel, PropertyInfo property, Guid id)
		{
			object[] attrs = property.GetCustomAttributes(typeof(DomainRoleAttribute), true);
			DomainRoleAttribute attr = attrs.Length > 0 ? (DomainRoleAttribute)attrs[0] : new DomainRoleAttribute();
			DomainClassInfo player = FindDomainClass(property.PropertyType);
			DomainRoleInfo role = new DomainRoleInfo(rel, property.Name, id, attr, player);
			this.roles[id] = role;
			rel.AddRole(role);
			if (player != null) player.AddRolePlayed(role);
		}
		#endregion
	}

	public class DomainDataNotFoundException : Exception
	{
		public DomainDataNotFoundException(Guid id) : base(string.Format(CultureInfo.InvariantCulture, "Domain data {0} not found.", id)) { this.Id = id; }
		public Guid Id { get; private set; }
	}

	public abstract class DomainObjectInfo
	{
		private string name;
		internal DomainObjectInfo(DomainDataDirectory directory, Guid id, string name)
		{
			this.DomainDataDirectory = directory;
			this.Id = id;
			this.name = name;
		}
		public DomainDataDirectory DomainDataDirectory { get; private set; }
		public Guid Id { get; private set; }
		public string Name { get { return this.name; } internal set { this.name = value; } }
		public virtual string FullName { get { return this.name; } }
		/// <summary>
		/// In this stub DisplayName is always the plain Name and Description is always an empty
		/// string. The Visual Studio modeling SDK instead looks both up in the domain model's
		/// resources.
		/// </summary>
		public virtual string DisplayName { get { return this.name; } }
		public virtual string Description { get { return string.Empty; } }
		public override string ToString() { return this.FullName; }
	}

	public class DomainModelInfo : DomainObjectInfo
	{
		private readonly List<DomainClassInfo> classes = new List<DomainClassInfo>();
		internal DomainModelInfo(DomainDataDirectory directory, DomainModel model)
			: base(directory, model.Id, model.GetType().Name)
		{
			this.ImplementationType = model.GetType();
			this.DomainModel = model;
		}
		public Type ImplementationType { get; private set; }
		public DomainModel DomainModel { get; private set; }
		public override string FullName { get { return this.ImplementationType.FullName; } }
		public ReadOnlyCollection<DomainClassInfo> DomainClasses { get { return this.classes.AsReadOnly(); } }
		internal void AddClass(DomainClassInfo c) { this.classes.Add(c); }
	}

	public class DomainClassInfo : DomainObjectInfo
	{
		private readonly List<DomainClassInfo> localDescendants = new List<DomainClassInfo>();
		private readonly List<DomainPropertyInfo> localProperties = new List<DomainPropertyInfo>();
		private readonly List<DomainRoleInfo> rolesPlayed = new List<DomainRoleInfo>();
		private Type implementationClass;

		internal DomainClassInfo(DomainDataDirectory directory, DomainModelInfo model, Type type, Guid id, DomainClassInfo baseClass)
			: base(directory, id, type.Name)
		{
			this.DomainModel = model;
			this.implementationClass = type;
			this.BaseDomainClass = baseClass;
			if (baseClass != null) baseClass.localDescendants.Add(this);
		}

		public DomainModelInfo DomainModel { get; private set; }
		public Type ImplementationClass { get { return this.implementationClass; } }
		public override string FullName { get { return this.implementationClass.FullName; } }
		public DomainClassInfo BaseDomainClass { get; private set; }
		public ReadOnlyCollection<DomainClassInfo> LocalDescendants { get { return this.localDescendants.AsReadOnly(); } }
		public ReadOnlyCollection<DomainClassInfo> AllDescendants
		{
			get
			{
				List<DomainClassInfo> all = new List<DomainClassInfo>();
				for (int i = -1; i < all.Count; i++)
					all.AddRange(i < 0 ? this.localDescendants : all[i].localDescendants);
				return all.AsReadOnly();
			}
		}
		public ReadOnlyCollection<DomainPropertyInfo> LocalDomainProperties { get { return this.localProperties.AsReadOnly(); } }
		public ReadOnlyCollection<DomainPropertyInfo> AllDomainProperties
		{
			get
			{
				List<DomainPropertyInfo> all = new List<DomainPropertyInfo>();
				for (DomainClassInfo c = this; c != null; c = c.BaseDomainClass) all.InsertRange(0, c.localProperties);
				return all.AsReadOnly();
			}
		}
		public ReadOnlyCollection<DomainRoleInfo> LocalDomainRolesPlayed { get { return this.rolesPlayed.AsReadOnly(); } }
		public ReadOnlyCollection<DomainRoleInfo> AllDomainRolesPlayed
		{
			get
			{
				List<DomainRoleInfo> all = new List<DomainRoleInfo>();
				for (DomainClassInfo c = this; c != null; c = c.BaseDomainClass) all.AddRange(c.rolesPlayed);
				return all.AsReadOnly();
			}
		}

		/// <summary>The property marked [ElementName], or else a string property called "Name".</summary>
		public DomainPropertyInfo NameDomainProperty
		{
			get
			{
				DomainPropertyInfo byName = null;
				foreach (DomainPropertyInfo p in this.AllDomainProperties)
				{
					if (p.IsElementName) return p;
					if (byName == null && p.Name == "Name" && p.PropertyType == typeof(string)) byName = p;
				}
				return byName;
			}
		}

		public DomainPropertyInfo FindDomainProperty(string propertyName, bool findInBaseClasses)
		{
			for (DomainClassInfo c = this; c != null; c = findInBaseClasses ? c.BaseDomainClass : null)
				foreach (DomainPropertyInfo p in c.localProperties) if (p.Name == propertyName) return p;
			return null;
		}

		public bool IsDerivedFrom(Guid domainClassId)
		{
			for (DomainClassInfo c = this; c != null; c = c.BaseDomainClass) if (c.Id == domainClassId) return true;
			return false;
		}
		public bool IsDerivedFrom(DomainClassInfo domainClass) { return domainClass != null && IsDerivedFrom(domainClass.Id); }

		internal void SetImplementation(Type type) { this.implementationClass = type; this.Name = type.Name; }
		internal void AddProperty(DomainPropertyInfo p) { this.localProperties.Add(p); }
		internal void AddRolePlayed(DomainRoleInfo r) { this.rolesPlayed.Add(r); }

		/// <summary>The element that embeds the given one (source of the embedding link it is the target of), or null.</summary>
		public static ModelElement FindEmbeddingElement(ModelElement child)
		{
			if (child == null) throw new ArgumentNullException("child");
			foreach (ElementLink link in child.LinksSnapshot())
			{
				DomainRelationshipInfo rel = link.GetDomainRelationship();
				if (rel.IsEmbedding && link.GetPlayer(1) == child) return link.GetPlayer(0);
			}
			return null;
		}

		public static bool HasNameProperty(ModelElement element)
		{
			if (element == null) throw new ArgumentNullException("element");
			return element.GetDomainClass().NameDomainProperty != null;
		}

		public static string GetName(ModelElement element)
		{
			DomainPropertyInfo p = element.GetDomainClass().NameDomainProperty;
			return p == null ? null : p.GetValue(element) as string;
		}

		public static void SetUniqueName(ModelElement element) { SetUniqueName(element, null); }

		/// <summary>Names the element "{baseName}{n}" with the first n not used by a sibling (same embedding parent, or same class).</summary>
		public static void SetUniqueName(ModelElement element, string baseName)
		{
			if (element == null) throw new ArgumentNullException("element");
			DomainClassInfo cls = element.GetDomainClass();
			DomainPropertyInfo nameProperty = cls.NameDomainProperty;
			if (nameProperty == null) throw new InvalidOperationException("No name property on " + cls.Name);
			if (string.IsNullOrEmpty(baseName)) baseName = cls.Name;
			HashSet<string> used = new HashSet<string>(StringComparer.Ordinal);
			ModelElement parent = FindEmbeddingElement(element);
			IEnumerable<ModelElement> siblings;
			if (parent != null)
			{
				List<ModelElement> s = new List<ModelElement>();
				foreach (ElementLink l in parent.LinksSnapshot())
					if (l.GetDomainRelationship().IsEmbedding && l.GetPlayer(0) == parent) s.Add(l.GetPlayer(1));
				siblings = s;
			}
			else siblings = element.Store.ElementDirectory.FindElements(cls, true);
			foreach (ModelElement s in siblings)
			{
				if (s == element || s == null) continue;
				DomainPropertyInfo p = s.GetDomainClass().NameDomainProperty;
				string n = p == null ? null : p.GetValue(s) as string;
				if (n != null) used.Add(n);
			}
			int i = 1;
			while (used.Contains(baseName + i.ToString(CultureInfo.InvariantCulture))) i++;
			nameProperty.SetValue(element, baseName + i.ToString(CultureInfo.InvariantCulture));
		}
	}

	public class DomainRelationshipInfo : DomainClassInfo
	{
		private readonly DomainRoleInfo[] ownRoles = new DomainRoleInfo[2];

		internal DomainRelationshipInfo(DomainDataDirectory directory, DomainModelInfo model, Type type, Guid id, DomainClassInfo baseClass)
			: base(directory, model, type, id, baseClass)
		{
			object[] attrs = type.GetCustomAttributes(typeof(DomainRelationshipAttribute), false);
			if (attrs.Length > 0)
			{
				this.IsEmbedding = ((DomainRelationshipAttribute)attrs[0]).IsEmbedding;
				this.AllowsDuplicates = ((DomainRelationshipAttribute)attrs[0]).AllowsDuplicates;
			}
			else if (this.BaseDomainRelationship != null)
			{
				this.IsEmbedding = this.BaseDomainRelationship.IsEmbedding;
				this.AllowsDuplicates = this.BaseDomainRelationship.AllowsDuplicates;
			}
		}

		public bool IsEmbedding { get; private set; }
		public bool AllowsDuplicates { get; private set; }
		public DomainRelationshipInfo BaseDomainRelationship { get { return this.BaseDomainClass as DomainRelationshipInfo; } }
		public DomainRoleInfo SourceDomainRole { get { return RoleAt(0); } }
		public DomainRoleInfo TargetDomainRole { get { return RoleAt(1); } }
		public ReadOnlyCollection<DomainRoleInfo> DomainRoles
		{
			get
			{
				List<DomainRoleInfo> list = new List<DomainRoleInfo>();
				if (RoleAt(0) != null) list.Add(RoleAt(0));
				if (RoleAt(1) != null) list.Add(RoleAt(1));
				return list.AsReadOnly();
			}
		}

		internal DomainRoleInfo RoleAt(int order)
		{
			for (DomainRelationshipInfo r = this; r != null; r = r.BaseDomainRelationship)
				if (r.ownRoles[order] != null) return r.ownRoles[order];
			return null;
		}
		internal void AddRole(DomainRoleInfo role) { this.ownRoles[role.Order] = role; }
	}

	public class DomainPropertyInfo : DomainObjectInfo
	{
		internal DomainPropertyInfo(DomainClassInfo owner, string name, Guid id, DomainPropertyValueHandler handler, PropertyInfo clrProperty)
			: base(owner.DomainDataDirectory, id, name)
		{
			this.DomainClass = owner;
			this.ValueHandler = handler;
			this.PropertyInfo = clrProperty;
			this.PropertyType = handler != null ? handler.ValueType : (clrProperty != null ? clrProperty.PropertyType : typeof(object));
			if (clrProperty != null)
			{
				object[] kinds = clrProperty.GetCustomAttributes(typeof(DomainPropertyAttribute), true);
				if (kinds.Length > 0) this.Kind = ((DomainPropertyAttribute)kinds[0]).Kind;
				this.IsElementName = clrProperty.GetCustomAttributes(typeof(ElementNameAttribute), true).Length > 0;
			}
		}

		public DomainClassInfo DomainClass { get; private set; }
		public DomainPropertyValueHandler ValueHandler { get; private set; }
		public PropertyInfo PropertyInfo { get; private set; }
		public Type PropertyType { get; private set; }
		public DomainPropertyKind Kind { get; private set; }
		public bool IsElementName { get; private set; }
		public override string FullName { get { return this.DomainClass.FullName + "/" + this.Name; } }

		public object GetValue(ModelElement element)
		{
			if (element == null) throw new ArgumentNullException("element");
			if (this.ValueHandler != null) return this.ValueHandler.GetValueAsObject(element);
			return this.PropertyInfo.GetValue(element, null);
		}

		public void SetValue(ModelElement element, object value)
		{
			if (element == null) throw new ArgumentNullException("element");
			if (this.ValueHandler != null) this.ValueHandler.SetValueAsObject(element, value);
			else this.PropertyInfo.SetValue(element, value, null);
		}
	}
}
