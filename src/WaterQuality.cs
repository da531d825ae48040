public enum WaterQuality
{
	/// <summary>
	/// A larger value means higher quality, while the noted FPS drops.
	/// </summary>
	High = 2, // クオリティ: 高(FPS 29) 
	Medium = 1, // クオリティ: 中(FPS 33) 
	Low = 0, // クオリティ: 低(FPS 36) 
}
