namespace Symelix.NFP.App.Models
{
    /// <summary>
    /// Stored as its integer; Indefinido (0) is what an unset value reads as.
    /// </summary>
    public enum CupomTipoEnum
    {
        Indefinido = 0,
        CF = 1,
        NF = 2,
        SAT = 3,
        NFCE = 4
    }
}
