using System.Windows;
using MIMENIX.Database.TrackItParameter.Tables;


namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.ViewModels
{
   /// <summary>
   /// Proxy that wraps datacontext with any variable.
   /// </summary>
   public class BindingProxyTrackItUnits : Freezable
   {
      /// <summary>
      /// Datacontext of the proxy.
      /// </summary>
      public object TrackItUnitData
      {
         get { return this.GetValue(TrackItUnitDataProperty); }
         set { this.SetValue(TrackItUnitDataProperty, value); }
      }

      /// <summary>
      /// Registered under the name "TrackItUnitData", which XAML bindings must use.
      /// </summary>
      public static readonly DependencyProperty TrackItUnitDataProperty =
         DependencyProperty.Register("TrackItUnitData", typeof (object), typeof (BindingProxyTrackItUnits), new PropertyMetadata(null));

      /// <summary>
      /// Instanciates a new proxy.
      /// </summary>
      protected override Freezable CreateInstanceCore()
      {
         // Must return the concrete type so Freezable clones keep the proxy's type.
         return new BindingProxyTrackItUnits();
      }
   }
}
