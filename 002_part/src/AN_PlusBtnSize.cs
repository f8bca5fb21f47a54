///This class is a 1:1 Mapping for Google Plus Button Android SDK
///http://developer.android.com/google/play-services/plus.html
public enum AN_PlusBtnSize 
{ 
   	/// <summary>
   	/// Explicit values 0 to 3. Keep them fixed so they keep mapping to the same size.
   	/// </summary>
   	SIZE_SMALL = 0,
    SIZE_MEDIUM = 1,
	SIZE_TALL = 2,
    SIZE_STANDARD = 3
};
