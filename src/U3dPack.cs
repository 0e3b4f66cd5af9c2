using System.Net;
using UnityEngine;

public class U3dPack 
{
    // A frame of U3dSocket: its 2-byte header id and its body.
    public short header;
    public byte[] body;


    /// <summary>
    /// e.Result throws if the upload ended in error or was cancelled, so it is read only otherwise.
    /// </summary>
    public static void Post_callBack(object sender, UploadStringCompletedEventArgs e) 
    {
        if (e.Error == null && !e.Cancelled)
        {
            Debug.Log("static ccccccccccc" + e.Result);
        }
    }

}
