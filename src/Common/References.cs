using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Reflection;

using Karmian.Core;

namespace GoldenSharp.Common
{
    /// <summary>
    /// Custom collection editor
    /// </summary>
    public class ReferencedAssembliesCollectionEditor : CollectionEditor
    {
        #region Constructors

        /// <summary>
        /// Default Constuctor
        /// </summary>
        /// <param name="type"></param>
        public ReferencedAssembliesCollectionEditor(Type type)
            : base(type)
        { }

        #endregion


        #region Protected methods

        /// <summary>
        /// Custom instance creation
        /// </summary>
        /// <param name="itemType"></param>
        /// <returns></returns>
        protected override object CreateInstance(Type itemType)
        {
            // Check for ReferencedAssembly type
            if (itemType != typeof(ReferencedAssembly))
                throw new ArgumentException("Must be of type ReferencedAssembly", "itemType");
            
            // Return new object
            return new ReferencedAssembly();
        }

        /// <summary>
        /// Displays custom text
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected override string GetDisplayText(object value)
        {
            // Return assemblys name
            return ((ReferencedAssembly)value).Name;
        }

        #endregion
    }

    /// <summary>
    /// Converts a ReferencedAssembly into an InstanceDescriptor so designer serialization can
    /// rebuild it through a constructor that takes the name string.
    /// </summary>
    public class ReferencedAssembliesTypeConverter : TypeConverter
    {
        #region Constants

        /// <summary>
        /// Signature used to look up the ReferencedAssembly constructor; it must match the single
        /// argument passed in ConvertTo.
        /// </summary>
        private static readonly Type[] ConstructorTypes = { typeof(string) };

        #endregion


        #region Inner classes

        /// <summary>
        /// Assembly file editor
        /// </summary>
        internal class AssemblyEditor : UITypeEditor
        {
            #region Overrides

            /// <summary>
            /// Sets value
            /// </summary>
            /// <param name="context"></param>
            /// <param name="provider"></param>
            /// <param name="value"></param>
            /// <returns></returns>
            public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
            {

                // Open dialog
                var dialog = new System.Windows.Forms.OpenFileDialog { Filter = "Dynamic Library Link |*.dll" };

                // Show dialog
                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return base.EditValue(context, provider, value);

                // Return assembly
                return Assembly.ReflectionOnlyLoadFrom(dialog.FileName);
            }

            /// <summary>
            /// Gets edit style
            /// </summary>
            /// <param name="context"></param>
            /// <returns></returns>
            public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
            {
                // Modal style makes the property grid show an ellipsis button that opens the file
                // dialog in EditValue.
                return UITypeEditorEditStyle.Modal;
            }

            #endregion
        }

        #endregion


        #region Overrides

        /// <summary>
        /// Converts to specific type
        /// </summary>
        /// <param name="context"></param>
        /// <param name="destinationType"></param>
        /// <returns></returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // InstanceDescriptor support is what lets CodeDom and designer serializers emit this
            // object; other targets fall back to the base converter.
            return destinationType == typeof(InstanceDescriptor) || base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Converts type
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <param name="destinationType"></param>
        /// <returns></returns>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType != typeof(InstanceDescriptor))
                return base.ConvertTo(context, culture, value, destinationType);

            // ReferencedAssembly declares no string constructor here, so GetConstructor can return
            // null and the descriptor would then carry no constructor.
            ConstructorInfo ci = typeof(ReferencedAssembly).GetConstructor(ConstructorTypes);
            var ra = (ReferencedAssembly)value;
            // Only the display name is passed on, so the assembly bytes in Data are not carried
            // through this descriptor.
            object[] args = { ra.Name };
            return new InstanceDescriptor(ci, args, true);
        }

        #endregion
    }

    /// <summary>
    /// ReferencedAssembly Profile
    /// </summary>
    [Serializable, TypeConverter(typeof(ReferencedAssembliesTypeConverter))]
    public class ReferencedAssembly
    {
        #region Fields

        /// <summary>
        /// Holds the assembly picked in the editor; when null, the getter rebuilds one from Data on
        /// every read without caching it.
        /// </summary>
        [NonSerialized]
        private Assembly _assembly;

        #endregion


        #region Public properties

        /// <summary>
        /// The editor returns an assembly loaded reflection-only, so it can be inspected but none
        /// of its code can run.
        /// </summary>
        [Category("Referenced Assembly"), Description(""),
         Editor(typeof(ReferencedAssembliesTypeConverter.AssemblyEditor), typeof(UITypeEditor))]
        public Assembly Assembly
        {
            get
            {
                Assembly assembly = _assembly;
                if (assembly == null)
                {
                    // Neither a picked assembly nor stored bytes, so there is nothing to load.
                    if (Data==null)
                        return null;
                    // Loads the stored bytes into the reflection-only context; because the result
                    // is not cached, each read loads the bytes again.
                    assembly = Assembly.ReflectionOnlyLoad(Data);
                }
                return assembly;
            }
            set
            {
                // Bytes are read from disk at assignment so the reference still survives
                // serialization after the source file moves; a null or location-less value clears
                // both Data and the held assembly.
                if (value != null && value.Location!=null)
                {
                    Data = System.IO.File.ReadAllBytes(value.Location);
                    _assembly = value;
                }
                else
                {
                    Data = null;
                    _assembly = null;
                }
            }
        }

        /// <summary>
        /// Raw file bytes are the serialized form of the reference and are hidden from the property
        /// grid.
        /// </summary>
        [Browsable(false)]
        public Byte[] Data { get; set; }

        [Category("Referenced Assembly"), Description("")]
        public String Name
        {
            get
            {
                // Returns the literal text "null" so the collection editor always has a label to
                // show.
                if (Assembly==null)
                    return "null";
                return Assembly.ManifestModule.Name;
            }
        }


        #endregion
    }

    /// <summary>
    /// Refernced assemblies
    /// </summary>
    [Serializable]
    public class References
    {
        #region Constructors

        /// <summary>
        /// Default Constructor
        /// </summary>
        public References()
        {
            // A BindingList raises change notifications when the collection editor adds or removes
            // items.
            Assemblies = new BindingList<ReferencedAssembly>();
        }

        #endregion


        #region Public properties

        [Category("References"), DisplayName("Referenced assemblies list"), Description(""), DefaultValue(null)
        , Editor(typeof(ReferencedAssembliesCollectionEditor), typeof(UITypeEditor))]
        public BindingList<ReferencedAssembly>
            Assemblies { get; protected set; }
        
        #endregion
    }
}
