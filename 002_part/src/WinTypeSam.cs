/// <summary>
/// A player's outcome in a Sâm result ("41"); 1 to 6, 8 and 9 are the winning ones.
/// </summary>
public class WinTypeSam
{
	public const int Hoa = 0;
	public const int Thang = 1;
	public const int AtrangTu2 = 2;
	public const int AtrangNamDoi = 3;
	public const int AtrangBaSam = 4;
	public const int AtrangSanhRong = 5;
	public const int AtrangDongChat = 6;
	public const int BiAtrang = 7;
	public const int An = 8;
	public const int Bat = 9;
	public const int Thua = 10;
	public const int BiBat = 11;
	public const int PhatBao1 = 12;
}
