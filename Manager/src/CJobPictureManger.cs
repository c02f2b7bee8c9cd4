/*
 * Loads the PNG files from one of two image folders under the current working directory into a
 * list of name and bitmap pairs. The folder is chosen by whether the picture type is RelationPic.
 * The manager keeps one list, which every GetImageList call clears and refills, so the returned
 * reference is shared and is emptied by the next call or by Clear.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using System.Windows;
using System.IO;

namespace Manager
{
    public class CJobPicture
    { 
        private string mName;
        public string Name
        {
            get { return mName; }
            set { mName = value; }
        }
        private BitmapImage mImage;
        public BitmapImage BitImage
        {
            get { return mImage; }
            set { mImage = value; }
        }
    }

    public class CJobPictureManger
    {
        List<CJobPicture> mJobPicList = new List<CJobPicture>();

        /// <summary>
        /// Returns null after showing the exception text in a message box when building the URI or
        /// initializing the bitmap throws. The caller then stores a CJobPicture whose BitImage is
        /// null.
        /// </summary>
        private BitmapImage GetImageSource(string file)
        {
            try
            {
                Uri baseUri = new Uri(file, UriKind.Absolute);
                BitmapImage bmg = new BitmapImage();
                bmg.BeginInit();
                bmg.UriSource = baseUri;
                bmg.EndInit();
                return bmg;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
                return null;
            }
        }

        public List<CJobPicture> GetImageList(JobPicType picType)
        {
            mJobPicList.Clear();
            try
            {
                // The path is built from the process working directory, so the folder that is
                // found depends on where the program was started.
                string curPath = Directory.GetCurrentDirectory();
                if (picType == JobPicType.RelationPic)
                {
                    curPath += @"\Image\Image\JobNode\Relation\usersrc";
                }
                else
                {
                    curPath += @"\Image\Image\JobNode\Tree\usersrc";
                }
                string[] picFileArr = Directory.GetFiles(curPath, "*.png");
                if (picFileArr.Length > 0)
                {
                    for (int i = 0; i < picFileArr.Length; i++)
                    {
                        CJobPicture jobPic = new CJobPicture();
                        // Replace removes every ".png" in the file name, so "a.png.png" gives "a",
                        // while a name ending in ".PNG" keeps its extension.
                        jobPic.Name = Path.GetFileName(picFileArr[i]).Replace(".png", "");
                        jobPic.BitImage = GetImageSource(picFileArr[i]);
                        mJobPicList.Add(jobPic);
                    }
                    return mJobPicList;
                }
                else
                {
                    return mJobPicList;
                }
            }
            catch
            {
                // Any failure, such as a missing folder, returns the list as filled so far, which
                // may be empty.
                return mJobPicList;
            }
        }

        public void Clear()
        {
            mJobPicList.Clear();
        }
    }
}
