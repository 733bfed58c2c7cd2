// Stands in for the renderer side of Xamarin.Forms.Platform.Android: ExportRendererAttribute, which
// registers a renderer for an element type, and the renderers that the head derives from
// (ButtonRenderer, PageRenderer) with ElementChangedEventArgs. The stand-in draws nothing: FormsHost
// creates the registered renderer of each shown element and hands it the element, as Android does.
using System;
using Xamarin.Forms;

namespace Xamarin.Forms
{
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public sealed class ExportRendererAttribute : HandlerAttribute
	{
		public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
		{
		}
	}
}

namespace Xamarin.Forms.Platform.Android
{
	public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
	{
		public ElementChangedEventArgs(TElement oldElement, TElement newElement)
		{
			OldElement = oldElement;
			NewElement = newElement;
		}

		public TElement NewElement { get; private set; }

		public TElement OldElement { get; private set; }
	}

	public interface IVisualElementRenderer : IRegisterable
	{
		VisualElement Element { get; }

		void SetElement(VisualElement element);
	}

	public abstract class VisualElementRenderer<TElement> : IVisualElementRenderer where TElement : VisualElement
	{
		public TElement Element { get; private set; }

		VisualElement IVisualElementRenderer.Element
		{
			get { return Element; }
		}

		public event EventHandler<ElementChangedEventArgs<TElement>> ElementChanged;

		public void SetElement(VisualElement element)
		{
			TElement oldElement = Element;
			Element = (TElement)element;
			OnElementChanged(new ElementChangedEventArgs<TElement>(oldElement, Element));
		}

		protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
		{
			ElementChanged?.Invoke(this, e);
		}
	}

	public class ButtonRenderer : VisualElementRenderer<Button>
	{
	}

	public class PageRenderer : VisualElementRenderer<Page>
	{
	}
}
