namespace Gidro
{
    /// <summary>
    /// Обработчик события загрузки данных
    /// </summary>
    delegate void UpdateDataHandler();
}
