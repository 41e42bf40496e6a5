/*
 * Decides whether a Word shape is a group whose members are all pictures, reading each member's
 * type through late-bound COM access.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Word.Com
{
  public partial class WordParseParamOfFormatPictureCom : AbstractWordParseParamOfFormatPicture
  {
    private bool IsGroupPic(Shape s)
    {
      bool result;
      if (s.Type == MsoShapeType.msoGroup)
      {
        // Starts true, so a group with no items counts as a picture group.
        bool allPictures = true;
        try
        {
          using (IEnumerator<object> enumerator = s.GroupItems.Cast<object>().GetEnumerator())
          {
            while (enumerator.MoveNext())
            {
              // Items come back untyped, so their Type is read dynamically and cast to
              // MsoShapeType.
              dynamic i = enumerator.Current;
              if ((MsoShapeType)i.Type != MsoShapeType.msoPicture)
              {
                allPictures = false;
                // One non-picture member settles the result.
                break;
              }
            }
          }
        }
        catch
        {
          // Any exception while enumerating or reading types counts as not a picture group.
          allPictures = false;
        }
        result = allPictures;
      }
      else
      {
        result = false;
      }
      return result;
    } 
  }
}
