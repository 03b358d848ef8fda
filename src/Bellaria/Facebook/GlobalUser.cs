using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Bellaria.Facebook
{
    /// <summary>
    /// Base type for any profile that has a picture. Image requests made before the picture arrives
    /// are queued in imageCache and replayed in PictureReady.
    /// </summary>
    public class GlobalUser
    {
        #region Events

        public delegate void PictureFetchEventHandler(Sprite pictureSprite);
        public event PictureFetchEventHandler OnUserPictureReady;

        #endregion


        #region Fields

        // Your app can use these IDs as keys to save information about the user.
        // You should not assume that the ID is numeric, or that its length is a specific size
        public string FBId;

        // The raw Profile Texture
        public Texture2D Picture;

        // Profile Texture as Sprite
        public Sprite SpritePicture;

        // LoadPicture cache list for images that want to retrieve SpritePicture
        // but did not get it on time...
        private List<object> imageCache = new List<object>();
        #endregion

        /// <summary>
        /// Does nothing while Picture is null, and the queue is kept. Otherwise it builds the
        /// sprite from the rect (0,0,size,size) with its pivot at the bottom-left, raises the
        /// event, and only then replays and clears the queue.
        /// </summary>
        public void PictureReady(int size)
        {
            if (Picture != null)
            {
                SpritePicture = Sprite.Create(Picture, new Rect(0, 0, size, size), Vector2.zero);
                SpritePicture.name = FacebookUtil.FACEBOOK_AVATAR_ID;

                if (OnUserPictureReady != null)
                {
                    OnUserPictureReady(SpritePicture);
                }

                foreach (var imageObj in imageCache)
                {
                    LoadPicture(imageObj);
                }
                imageCache.Clear();
            }
        }

        /// <summary>
        /// Returns false and queues the object while no picture is loaded. Once loaded, it returns
        /// true for Sprite, Image or Texture2D; any other type returns false and is not queued.
        /// </summary>
        public bool LoadPicture(object imageObject)
        {
            if (Picture != null && SpritePicture != null)
            {
                if (imageObject is Sprite)
                {
                    imageObject = SpritePicture;
                    return true;
                }
                if (imageObject is Image)
                {
                    (imageObject as Image).sprite = SpritePicture;
                    return true;
                }
                if (imageObject is Texture2D)
                {
                    imageObject = Picture;
                    return true;
                }
            }
            else
            {
                imageCache.Add(imageObject);
            }
            return false;
        }

    }
}
