/*
 * Gives callers one parameterless Show call, keeping the view's implementation swappable.
 */
namespace DeepL.ViewModels.Ocr.Display
{
    public interface IDisplayScreenCaptureView
    {
        void Show();
    }
}
