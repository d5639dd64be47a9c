namespace Symelix.NFP.App.ViewModels
{
    /// <summary>
    /// What a charity search looks up: the CNPJ, the city or the name (razão social).
    /// </summary>
    public enum SearchTypeEnum
    {
        RazaoSocial = 0,
        CNPJ = 1,
        Municipio = 2
    }
}
