namespace AssinaturaDigital_CyneLor.AppCode
{
    /// <summary>
    /// The keys found on one page (1-based), as left by the text extraction of that page.
    /// </summary>
    public class LocalizacaoChaves
    {
        public int pageNum;
        public MyLocationTextExtractionStrategy itemsChaves;

        public LocalizacaoChaves(int pageNum, MyLocationTextExtractionStrategy itemsChaves)
        {
            this.pageNum = pageNum;
            this.itemsChaves = itemsChaves;
        }
    }
}
