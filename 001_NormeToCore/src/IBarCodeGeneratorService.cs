/*
 * Encodes a string as a barcode, returned as a jagged int matrix.
 */
namespace NormeTo.Core
{
	public interface IBarCodeGeneratorService
	{
		int[][] CreateBarcode (string content);
	}
}
