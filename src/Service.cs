/*
 * Declares an empty Service class, separate from Cross.WebService.Service, which other code names
 * in full.
 */
using Cross;
using Cross.Android;
using Cross.WebService;

public class Service
{
}
