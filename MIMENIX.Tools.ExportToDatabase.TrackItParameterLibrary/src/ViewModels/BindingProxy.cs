using System.Windows;

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.ViewModels
{
   /// <summary>
   /// Proxy that wraps datacontext with any variable.
   /// </summary>
   public class BindingProxy : Freezable
   {
      /// <summary>
      /// Datacontext of the proxy.
      /// </summary>
      public object Data
      {
         get { return this.GetValue(DataProperty); }
         set { this.SetValue(DataProperty, value); }
      }

      /// <summary>
      /// As a Freezable, the proxy can live in resources and still inherit a DataContext, letting
      /// DataGrid columns bind through Data.
      /// </summary>
      public static readonly DependencyProperty DataProperty = 
         DependencyProperty.Register("Data", typeof (object), typeof (BindingProxy), new PropertyMetadata(null));

      /// <summary>
      /// Instanciates a new proxy.
      /// </summary>
      protected override Freezable CreateInstanceCore()
      {
         // Must return the concrete type so Freezable clones stay a BindingProxy.
         return new BindingProxy();
      }
   }
}
