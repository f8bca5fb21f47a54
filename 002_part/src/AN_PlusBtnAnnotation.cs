///This class is a 1:1 Mapping for Google Plus Button Android SDK
///http://developer.android.com/google/play-services/plus.html
public enum AN_PlusBtnAnnotation
{
  	/// <summary>
  	/// Explicit values 0 to 2. Keep them fixed so they keep mapping to the same annotation.
  	/// </summary>
  	ANNOTATION_NONE = 0,
    ANNOTATION_BUBBLE = 1,
    ANNOTATION_INLINE = 2 
}
