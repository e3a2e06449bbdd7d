/*
 * Looks up puzzle piece data by shape in AssetsManager's pool; INIT must run before
 * GET_PIECE_DATA. An unknown shape gives null.
 */
using System.Collections.Generic;

public static class PuzzlePieceDataManager
{
    private static List<PotionPieceSO> pieceDataList;

    public static void INIT()
    {
        pieceDataList = AssetsManager.Instance.puzzlePiecePool;
    }

    public static PotionPieceSO GET_PIECE_DATA(ItemEnum.ItemPuzzleShape _puzzleShape)
    {
        return pieceDataList.Find(_piece => _piece.GetPuzzleShape == _puzzleShape);
    }
}
