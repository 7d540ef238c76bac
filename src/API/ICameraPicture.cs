#region Using Directives


#endregion

namespace Stoercode.API
{
    /// <summary>
    /// ICameraPicture
    /// </summary>
    public interface ICameraPicture
    {
        /// <summary>
        /// Sends the feedback.
        /// </summary>
        void SendFeedback();

        /// <summary>
        /// Clears all Pictures and fills out Datatype.
        /// </summary>
        void ClearContentAndSetInfosToSend();

        /// <summary>
        /// Resolves content of first picture.
        /// </summary>
        void ResolveImage1();

        /// <summary>
        /// Resolves content of second picture.
        /// </summary>
        void ResolveImage2();

        /// <summary>
        /// Resolves content of third picture.
        /// </summary>
        void ResolveImage3();

        /// <summary>
        /// Resolves content of fourth picture.
        /// </summary>
        void ResolveImage4();

        /// <summary>
        /// Resolves content of fifth picture.
        /// </summary>
        void ResolveImage5();

        /// <summary>
        /// Resets all images.
        /// </summary>
        void ResetAllImages();

        bool GetIsMediaPickerNotInProgress();

        void SetIsMediaPickerNotInProgress(bool isInProgress);
    }
}
