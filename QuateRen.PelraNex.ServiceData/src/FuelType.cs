/*
 * Ten fuel types numbered 1 to 10; zero names none of them.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs
{
public	enum FuelType
{
  Petrol = 1,
  PetrolGas = 2,
  Biodiesel = 3,
  Diesel = 4,
  Electric = 5,
  Etanol = 6,
  Gas = 7,
  Hybrid = 8,
  HybridDiesel = 9,
  HybridPetrol = 10
}
}
