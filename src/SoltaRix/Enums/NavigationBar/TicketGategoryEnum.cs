namespace SoltaRix.Enums.NavigationBar
{
    /// <summary>
    /// Gategory of Ticket
    /// </summary>
    public enum TicketGategoryEnum
    {
        /// <summary>
        /// There are three types of document, that is the Gategory of Identification
        /// ①IDCard
        /// ②BusinessLicense
        /// ③Passport
        /// </summary>
        Indentification,

        /// <summary>
        /// Receipt
        /// </summary>
        Receipt,

        /// <summary>
        /// The new Template
        /// </summary>
        NewTemplate
    } 
}
